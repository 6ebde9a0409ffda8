/*
 * Shows a consent prompt for personalised ads to users the lookup places in the region. Awake
 * starts a loop that, while online, sends a region lookup every 20 seconds until one succeeds.
 * Once one has succeeded, Update asks the menu manager to display the form outside gameplay and
 * hides it otherwise. ShowConsentForm displays it only while no choice is stored in PlayerPrefs
 * and the lookup returned "1". Either button stores the choice, passes it to AppLovin and Unity
 * Ads, re-enables any rating object that Show hid, and pops the menu.
 */
using System.Collections;
using UnityEngine;

public class AVConsentForm : IMenu {

	/// <summary>
	/// Set only after a lookup returns without error; this ends the polling loop and lets Update
	/// show the form.
	/// </summary>
	public static bool downloadedEEALocation;
	public static bool isInEEAOrUnknown = false;
	
	[HideInInspector]
	public static bool hasPickedConsent
	{
		// Bools are stored as 1 or 0 in PlayerPrefs, and a missing key reads as false, so choices
		// persist across sessions.
		get { return PlayerPrefs.GetInt("hasPickedConsent", 0) > 0; }
		set { PlayerPrefs.SetInt("hasPickedConsent", value ? 1 : 0); }
	}
	
	public static bool isGermany {
		get { return PlayerPrefs.GetInt("isGermany", 0) > 0; }
		set { PlayerPrefs.SetInt("isGermany", value ? 1 : 0); }
	}
	
	[HideInInspector]
	public static bool personalisedAdsAllowed
	{
		get { return PlayerPrefs.GetInt("personalisedAdsAllowed", 0) > 0; }
		set { PlayerPrefs.SetInt("personalisedAdsAllowed", value ? 1 : 0); }
	}

	public tk2dUIItem YesButton;
	public tk2dUIItem NoButton;	
	public GameObject coinsGemsPanel;
	
	private MenuDeath m_MenuDeath;
	
	/// <summary>
	/// Remembers whether Show found the rating object active, so a button press can turn it back
	/// on.
	/// </summary>
	private bool rateEnabled = false;
	
	public static bool showing = false;
	
	void Awake() {
		StartCoroutine(PeriodicallyTryGettingEEALocation());
	}

	void Start() {
		YesButton.OnClick += YesOnClick;
		NoButton.OnClick += NoOnClick;
		
		m_MenuDeath = FindObjectOfType(typeof(MenuDeath)) as MenuDeath;
	}
	
	void Update () 
	{
		// Before a successful lookup, or during play, the form is hidden on every frame.
		if(downloadedEEALocation == true && TempData.GameState != GameState.Playing)
		{
			ShowConsentForm();
		} else {
			NMenuManager.Manager.HideConsentForm();
		}
	}

	void YesOnClick() {
		SetPersonalisedAdsStatus(true);
		AppLovin.SetHasUserConsent("true");
		UnityEngine.Advertisements.MetaData gdpr = new UnityEngine.Advertisements.MetaData("gdpr");
		gdpr.Set("consent", "true");
		UnityEngine.Advertisements.Advertisement.SetMetaData(gdpr);
		
		//Enable rate after the consent form, so we don't show it offer rating and then ask the consent question
		if(rateEnabled == true) {
			m_MenuDeath.Rate1.SetActive(true);
		}
		
		showing = false;
		NMenuManager.Manager.PopMenu();
	}

	void NoOnClick() {
		SetPersonalisedAdsStatus(false);
		AppLovin.SetHasUserConsent("false");
		UnityEngine.Advertisements.MetaData gdpr = new UnityEngine.Advertisements.MetaData("gdpr");
		gdpr.Set("consent", "false");
		UnityEngine.Advertisements.Advertisement.SetMetaData(gdpr);
		
		if(rateEnabled == true) {
			m_MenuDeath.Rate1.SetActive(true);
		}
		
		showing = false;
		NMenuManager.Manager.PopMenu();
	}
	
	public override void Show() {
		StartCoroutine(DisableCoinsGemsPanel());
		
		if(m_MenuDeath.Rate1.activeSelf) {
			rateEnabled = true;
			m_MenuDeath.Rate1.SetActive(false);
		} else {
			rateEnabled = false;
		}
		
		base.Show();
	}
	
	IEnumerator DisableCoinsGemsPanel() {
		yield return new WaitForSeconds(0.1f);
		
		NGUITools.SetActive(coinsGemsPanel, false);
	}
	
	//location request might fail if we don't have internet
	IEnumerator PeriodicallyTryGettingEEALocation() {
		while(downloadedEEALocation == false) {
			//if we have an internet connection, we can attempt to download EEA location
			if(Application.internetReachability != NetworkReachability.NotReachable) {
				// The request is started, not awaited, so the 20-second wait runs regardless of
				// how long a request takes.
				StartCoroutine(CheckIsInEEAOrUnknown());
			}

			//every 20 seconds, check if we need to make the request again
			yield return new WaitForSeconds(20f);
		}
	}
	
	
	public IEnumerator CheckIsInEEAOrUnknown() {

		WWW gdpruk = new WWW("http://gdpr-lookup.example/gdpr/eu");
		while (!gdpruk.isDone)
			yield return null;
		// On a failed request the flags are left unchanged, and the polling loop tries again.
		if(string.IsNullOrEmpty(gdpruk.error)) {
				Debug.Log("isInEEAOrUnknown downloadedString: "+gdpruk.text);
			// Only a body of exactly "1" counts as in the region; any other text, including an
			// empty body, gives false.
			if(gdpruk.text == "1") {
				isInEEAOrUnknown = true;
			} else {
				isInEEAOrUnknown = false;
			}
			
			downloadedEEALocation = true;
		}
		gdpruk.Dispose();
		
		Debug.Log("Country Code = "+PluginInterface.HouseAdInstance.m_CountryCode);
		// This runs even when the request failed, using the country code held by the house-ad
		// instance.
		if(PluginInterface.HouseAdInstance.m_CountryCode == "DE") {
			isGermany = true;
		} else {
			isGermany = false;
		}
	}
	
	public void ShowConsentForm() {
		if(!hasPickedConsent && isInEEAOrUnknown)
		{
			NMenuManager.Manager.DisplayConsentForm();
			showing = true;
		}
	}

	public void SetPersonalisedAdsStatus(bool areAllowed) {
		// Storing that a choice was made stops ShowConsentForm from displaying the form again.
		hasPickedConsent = true;
		personalisedAdsAllowed = areAllowed;
	}
	
	public override void OnBackButtonPressed ()
	{
	}
}
