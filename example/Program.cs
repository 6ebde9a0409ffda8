// Plays the Unity player's part: builds the scene, runs frames, turns typed lines into taps.
using System;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

public static class Scene {

	/// <summary>
	/// Each AddComponent runs Awake at once, so NMenuManager.Manager points at this manager before
	/// Load returns; the tests build their scene with Load too.
	/// </summary>
	public static AVConsentForm Load() {
		new GameObject("MenuDeath").AddComponent<MenuDeath>().Rate1 = new GameObject("Rate1");
		NMenuManager manager = new GameObject("NMenuManager").AddComponent<NMenuManager>();
		AVConsentForm form = new GameObject("AVConsentForm").AddComponent<AVConsentForm>();
		form.YesButton = new GameObject("YesButton").AddComponent<tk2dUIItem>();
		form.NoButton = new GameObject("NoButton").AddComponent<tk2dUIItem>();
		form.coinsGemsPanel = new GameObject("CoinsGemsPanel");
		manager.consentForm = form;
		return form;
	}

	static void Main() {
		GdprLookup.Start();
		AVConsentForm form = Load();
		// Reading on a worker task lets frames keep running while no line is typed; a new read
		// starts only after the last line is handled.
		Task<string> typed = Task.Run(Console.ReadLine);
		bool shown = false;
		while(true) {
			if(typed.IsCompleted) {
				string line = typed.Result;
				// Null means input has ended, which stops the program.
				if(line == null) {
					return;
				}
				// A hidden button can't be tapped.
				if(form.shown && (line == "yes" || line == "no")) {
					(line == "yes" ? form.YesButton : form.NoButton).Click();
				}
				if(line == "play" || line == "menu") {
					TempData.GameState = line == "play" ? GameState.Playing : GameState.Menu;
				}
				typed = Task.Run(Console.ReadLine);
			}
			// Each frame adds 0.05 s of game time and the sleep below waits 50 ms, so game time
			// stays close to real time.
			PlayerLoop.Step(0.05f);
			if(form.shown != shown) {
				shown = form.shown;
				Console.WriteLine(shown ? "Consent form shown" : "Consent form hidden");
			}
			Thread.Sleep(50);
		}
	}
}
