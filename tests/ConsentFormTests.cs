/*
 * Drives the scene through PlayerLoop while the local GDPR server answers. The tests check that a
 * German player is shown the form and that the answer reaches both ad services, that a US player
 * is never asked, that an offline lookup waits past 20 s of game time, and that play hides the
 * form. Each test starts with cleared components, coroutines and prefs, and with Germany as the
 * country.
 */
using System;
using System.Threading;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class ConsentFormTests {
	/// <summary>
	/// A static constructor runs once for the class, so the listener on port 8765 is started only
	/// once.
	/// </summary>
	static ConsentFormTests() {
		GdprLookup.Start();
	}

	public ConsentFormTests() {
		PlayerLoop.Clear();
		PlayerPrefs.DeleteAll();
		// These static flags outlive each test, so they are reset by hand; PlayerLoop.time is not
		// reset, which is why the offline test measures from its own start.
		AVConsentForm.downloadedEEALocation = AVConsentForm.isInEEAOrUnknown = false;
		TempData.GameState = GameState.Menu;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		GdprLookup.country = PluginInterface.HouseAdInstance.m_CountryCode = "DE";
	}

	// The first HTTP answer takes a while in real time.
	static void PlayUntil(Func<bool> done) {
		// After 1000 frames the loop gives up and the assert below fails; the 10 ms sleeps give
		// the HTTP reply roughly 10 s of real time.
		for(int frame = 0; frame < 1000 && !done(); frame++) {
			PlayerLoop.Step(0.05f);
			Thread.Sleep(10);
		}
		Assert.True(done());
	}

	[Theory]
	[InlineData("true")]
	[InlineData("false")]
	public void AnswerIsStoredAndTold(string answer) {
		AVConsentForm form = Scene.Load();
		GameObject rate1 = ((MenuDeath)MonoBehaviour.FindObjectOfType(typeof(MenuDeath))).Rate1;
		PlayUntil(() => form.shown && !form.coinsGemsPanel.activeSelf);
		Assert.True(AVConsentForm.isGermany);
		Assert.False(rate1.activeSelf);

		(answer == "true" ? form.YesButton : form.NoButton).Click();
		PlayerLoop.Step(0.05f);
		Assert.False(form.shown);
		Assert.True(rate1.activeSelf);
		Assert.True(AVConsentForm.hasPickedConsent);
		Assert.Equal(answer == "true", AVConsentForm.personalisedAdsAllowed);
		Assert.Equal(answer, AppLovin.hasUserConsent);
		Assert.Equal(answer, Advertisement.metaData["consent"]);
		Assert.Equal("gdpr", Advertisement.metaData.category);
	}

	[Fact]
	public void OutsideEEAIsNotAsked() {
		GdprLookup.country = PluginInterface.HouseAdInstance.m_CountryCode = "US";
		AVConsentForm form = Scene.Load();
		PlayUntil(() => AVConsentForm.downloadedEEALocation);
		PlayerLoop.Step(0.05f);
		Assert.False(AVConsentForm.isInEEAOrUnknown || AVConsentForm.isGermany || form.shown);
	}

	[Fact]
	public void OfflineLooksUpAtTheNextTry() {
		Application.internetReachability = NetworkReachability.NotReachable;
		float start = PlayerLoop.time;
		AVConsentForm form = Scene.Load();
		// About 380 frames, or 19 s of game time, pass offline without the download finishing.
		PlayUntil(() => PlayerLoop.time > start + 19);
		Assert.False(AVConsentForm.downloadedEEALocation);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		PlayUntil(() => form.shown);
		Assert.True(PlayerLoop.time > start + 20);
	}

	[Fact]
	public void PlayHidesTheForm() {
		AVConsentForm form = Scene.Load();
		PlayUntil(() => form.shown);
		TempData.GameState = GameState.Playing;
		PlayerLoop.Step(0.05f);
		Assert.False(form.shown);
		TempData.GameState = GameState.Menu;
		PlayerLoop.Step(0.05f);
		Assert.True(form.shown);
	}

	[Fact]
	public void PurchaseTextsTakeTheName() {
		Assert.Equal("Purchase Of Gems Was Successful", string.Format(InAppTextValues.PurchaseOf_WasSuccessful, "Gems"));
		Assert.Equal("Purchase Of Gems Was Unsuccessful", string.Format(InAppTextValues.PurhcaseOf_WasUnsuccessful, "Gems"));
	}
}
