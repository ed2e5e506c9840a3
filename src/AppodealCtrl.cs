/*
 * Drives the Appodeal ad SDK. It initialises Appodeal once the GDPR choice is known, shows
 * interstitials, rewarded videos and banners subject to level, purchase and server settings, and
 * handles the SDK callbacks by updating counters, analytics and server records. Any show request
 * made before initialisation calls Init instead and returns without showing. placementName and
 * functionToCall are set when an ad is requested and read later in the callbacks. bannerShowing
 * and the BannerAreaCtrl height are kept in step with the banner callbacks.
 */
using System.Collections;
using System.Collections.Generic;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine;
using UnityEngine.Analytics;

public class AppodealCtrl : MonoBehaviour, IRewardedVideoAdListener, IInterstitialAdListener, IBannerAdListener {

	/// <summary>
	/// Set by the first Awake; later copies of this component leave it unchanged.
	/// </summary>
	public static AppodealCtrl instance;
	public string ApplicationKeyAndroid = "YOUR_ANDROID_APP_KEY";
	public string ApplicationKeyIOS = "YOUR_IOS_APP_KEY";
	private string placementName = "";
	/// <summary>
	/// Game-timer value at which the last interstitial closed. It starts the frequency window
	/// checked in ShowInterstitial.
	/// </summary>
	private int lastTimeInterstitialWasShown = 0;
	/// <summary>
	/// Set by ShowRewardedVideo and run by onRewardedVideoFinished when a listed reward name
	/// arrives.
	/// </summary>
	private FunctionToCallDelegateVoid functionToCall;

	private bool isInitialized = false;
	private bool bannerShowing = false;

	void Awake() {
		if (instance == null) {
			instance = this;
		}
	}

	void Start() {
	}

	private void OnApplicationFocus(bool hasFocus) {
		if (hasFocus) {
			Appodeal.onResume();
		}
	}

	public void Init() {

		// disable ads if gdpr returned significant no
		bool gdprAccepted = false;

		// gdpr not yet considered && show permission dialog for real.
		if (GameCtrl.instance.data.gdprChoice == Settings.GDPRChoices.NOT_SELECTED) {
			GameCtrl.instance.gdprConsentCtrl.Show();
			return;
		}
		else if (GameCtrl.instance.data.gdprChoice == Settings.GDPRChoices.NO) {
			gdprAccepted = false;
		}
		else if (GameCtrl.instance.data.gdprChoice == Settings.GDPRChoices.YES) {
			gdprAccepted = true;
		}


		string appKey = ApplicationKeyAndroid;

		// Caching and callback listeners are set before initialize, so ads load and events reach
		// this object from the start.
		Appodeal.setAutoCache(Appodeal.INTERSTITIAL, true);
		Appodeal.setAutoCache(Appodeal.REWARDED_VIDEO, true);
		Appodeal.setAutoCache(Appodeal.BANNER, true);
		Appodeal.disableLocationPermissionCheck();
		Appodeal.disableWriteExternalStoragePermissionCheck();

		Appodeal.setRewardedVideoCallbacks(this);
		Appodeal.setInterstitialCallbacks(this);
		Appodeal.setBannerCallbacks(this);
		Appodeal.setTabletBanners(true);

		Appodeal.initialize(appKey, Appodeal.REWARDED_VIDEO | Appodeal.INTERSTITIAL | Appodeal.BANNER, gdprAccepted);


		isInitialized = true;

		// Once initialised, a launch interstitial is attempted 3 seconds later.
		StartCoroutine(ShowInterstitialCoroutine("game_launch"));
	}

	public void SetTestMode() {
		Appodeal.setTesting(true);
	}

	IEnumerator ShowInterstitialCoroutine(string _placementName) {
		yield return new WaitForSeconds(3);
		ShowInterstitial(_placementName);
	}

	public void ShowInterstitial(string _placementName) {

		// Checks run in this order: level, removed ads, interstitial switch, server XML present,
		// and only then initialisation.
		if (GameCtrl.instance.data.currentLevel < GameCtrl.instance.startShowingAdsAtLevel) {
			return;
		}

		if (GameCtrl.instance.data.removed_ads) {
			return;
		}

		if (!GameCtrl.instance.use_interstitials) {
			return;
		}

		if (ServerXmlCtrl.instance.XMLNode == null) {
			return;
		}

		if (!isInitialized) {
			Init();
			return;
		}

		// An interstitial is shown only after the game timer has moved at least
		// interstitial_frequency past the last close. For example, with a frequency of 120 and a
		// close at 300, a timer of 400 shows nothing but 420 shows one. Only the "game_launch"
		// placement (which also needs launch_interstitial_enabled "true") and the
		// "complete_initiative" placement can show.
		if ((GameCtrl.instance.data.gameTimer - lastTimeInterstitialWasShown) >= int.Parse(ServerXmlCtrl.instance.XMLNode.SelectSingleNode("interstitial_frequency").InnerText)) {

			placementName = _placementName;

			if (placementName == "game_launch") {
				if (ServerXmlCtrl.instance.XMLNode.SelectSingleNode("launch_interstitial_enabled").InnerText == "true" && (Appodeal.canShow(Appodeal.INTERSTITIAL, placementName))) {
					Appodeal.show(Appodeal.INTERSTITIAL, placementName);
				}
			}
			else if (placementName == "complete_initiative") {
				if (Appodeal.canShow(Appodeal.INTERSTITIAL, placementName)) {
					Appodeal.show(Appodeal.INTERSTITIAL, placementName);
				}
			}
		}
	}

	/// <summary>
	/// Unlike the show methods, this returns false when uninitialised without calling Init.
	/// </summary>
	public bool CanShowRewarded(string _placementName) {
		if (!isInitialized) {
			return false;
		}

		if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO) && Appodeal.canShow(Appodeal.REWARDED_VIDEO, _placementName)) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// The placement and callback are stored even when no video is ready. In that case nothing is
	/// shown and the callback waits for the next finish event.
	/// </summary>
	public void ShowRewardedVideo(string _placementName, FunctionToCallDelegateVoid _functionToCall) {

		if (!isInitialized) {
			Init();
			return;
		}

		placementName = _placementName;
		functionToCall = _functionToCall;

		if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO) && Appodeal.canShow(Appodeal.REWARDED_VIDEO, placementName)) {
			Appodeal.show(Appodeal.REWARDED_VIDEO, placementName);
		}
	}

	/// <summary>
	/// Below the ad level, or with banners off, the banner area collapses. With removed ads or dev
	/// mode the banner is hidden, and otherwise it is shown.
	/// </summary>
	public void ShowBanner() {

		if (GameCtrl.instance.data.currentLevel < GameCtrl.instance.startShowingAdsAtLevel) {
			BannerAreaCtrl.instance.MatchSizeOfBanner(false);
			return;
		}

		if (!GameCtrl.instance.use_banners) {
			BannerAreaCtrl.instance.MatchSizeOfBanner(false);
			return;
		}

		if (!isInitialized) {
			Init();
			return;
		}


		if (GameCtrl.instance.data.removed_ads) {
			StopAds();
			return;
		}
		else if (BannerAreaCtrl.instance.devMode) {
			StopAds();
			return;
		}
		else {
			ShowAds();
		}
	}

	public void StopAds() {
		BannerAreaCtrl.instance.MatchSizeOfBanner(false);

		Appodeal.hide(Appodeal.BANNER);
		bannerShowing = false;
	}

	/// <summary>
	/// A banner is requested only while none is recorded as showing. onBannerShown sets the flag;
	/// StopAds and load failure clear it.
	/// </summary>
	public void ShowAds() {
		if (bannerShowing == false) {
			Appodeal.show(Appodeal.BANNER, "banner_v13");
		}
	}



	//interestitial video
	public void onInterstitialLoaded(bool isPrecache) {
	}

	public void onInterstitialFailedToLoad() {
	}

	/// <summary>
	/// Uses the placementName stored when the interstitial was requested.
	/// </summary>
	public void onInterstitialShown() {
		GameCtrl.instance.data.ads_int++;
		AnalyticsEvent.AdComplete(false, "Appodeal", placementName, null);
		GameCtrl.instance.serverCtrl.RecordOnServer("int_" + placementName);
	}

	/// <summary>
	/// Closing, not showing, starts the frequency window.
	/// </summary>
	public void onInterstitialClosed() {
		lastTimeInterstitialWasShown = GameCtrl.instance.data.gameTimer;
	}

	public void onInterstitialClicked() {
	}

	public void onInterstitialExpired() {
	}

	public void onRewardedVideoLoaded(bool isPrecache) {
	}

	public void onRewardedVideoFailedToLoad() {
	}

	public void onRewardedVideoShown() {
	}

	public void onRewardedVideoClosed(bool finished) {
	}

	/// <summary>
	/// Each listed reward name runs the stored callback. For any other name the callback is
	/// skipped, but the analytics, counter and server record below still happen.
	/// </summary>
	public void onRewardedVideoFinished(double amount, string name) {

		if (name == "double_reward") {
			GameCtrl.instance.RunAnotherFunctionHandlerVoid(functionToCall);
		}
		else if (name == "buy_diamond") {
			GameCtrl.instance.RunAnotherFunctionHandlerVoid(functionToCall);
		}
		else if (name == "building_boost") {
			GameCtrl.instance.RunAnotherFunctionHandlerVoid(functionToCall);
		}
		else if (name == "good_boost") {
			GameCtrl.instance.RunAnotherFunctionHandlerVoid(functionToCall);
		}
		else if (name == "minigame_0") {
			GameCtrl.instance.RunAnotherFunctionHandlerVoid(functionToCall);
		}
		else if (name == "minigame_1") {
			GameCtrl.instance.RunAnotherFunctionHandlerVoid(functionToCall);
		}
		else if (name == "minigame_2") {
			GameCtrl.instance.RunAnotherFunctionHandlerVoid(functionToCall);
		}
		else if (name == "skip_initiative") {
			GameCtrl.instance.RunAnotherFunctionHandlerVoid(functionToCall);
		}


		AnalyticsEvent.AdComplete(true, "Appodeal", placementName, null);
		GameCtrl.instance.data.ads_rv++;
		GameCtrl.instance.serverCtrl.RecordOnServer("rv_" + placementName);
	}

	public void onRewardedVideoExpired() {
		print("Video expired");
	}

	// Called when non-skippable video finished loading
	public void onNonSkippableVideoLoaded(bool isPrecache) {
	}

	// Called when non-skippable video failed to load
	public void onNonSkippableVideoFailedToLoad() {
	}

	// Called when non-skippable video is shown
	public void onNonSkippableVideoShown() {
	}

	// Called when non-skippable video is closed with finished state
	public void onNonSkippableVideoClosed(bool isFinished) {
	}

	// Called when non-skippable video finished playing and reward user
	public void onNonSkippableVideoFinished() {
	}

	// Called when non-skippable video is expired and can not be shown
	public void onNonSkippableVideoExpired() {
	}

	/////////////// banners
	// Called when banner loaded
	public void onBannerLoaded(bool precache) {
	}

	// Called when banner failed to load
	public void onBannerFailedToLoad() {
		// On failure the banner area is still sized to banner height, and the flag is cleared so
		// the next ShowAds requests a banner again.
		BannerAreaCtrl.instance.MatchSizeOfBanner(true);
		bannerShowing = false;
	}

	// Called when banner is shown
	public void onBannerShown() {
		BannerAreaCtrl.instance.MatchSizeOfBanner(true);
		GameCtrl.instance.data.ads_b++;
		bannerShowing = true;
	}

	// Called when banner is clicked
	public void onBannerClicked() {
	}

	// Called when banner is expired
	public void onBannerExpired() {
	}
}
