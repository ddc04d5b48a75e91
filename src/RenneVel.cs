/*
 * Connects the game to the PSDK ad, analytics and app-shelf services and to Unibiller purchases,
 * through one component kept alive across scenes. Awake publishes the static Instance. Start sets
 * up both SDKs. OnEnable and OnDisable attach and detach the matching event handlers. The static
 * LogEvent and EndLogEvent helpers run coroutines on Instance that wait for the analytics service.
 * Location and rewarded-video show/close events toggle a shared "ad on screen" flag and the
 * banner, and every banner change makes the BannerHeightOffset views reposition. Successful
 * interstitials are spaced at least 30 seconds apart.
 */
using TabTale.Plugins.PSDK;
using UnityEngine;
using System.Collections;
using System.Linq;
using System;
using System.Collections.Generic;

/// <summary>
/// At runtime Awake still checks for the AudioSource and adds one if it is missing, because the
/// app-shelf sound handlers play through it.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class RenneVel : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake; the static coroutine helpers start their routines on this object.
	/// </summary>
	public static RenneVel Instance;

	/// <summary>
	/// Set by the first PSDKReady and never cleared, so AppIsReady is sent only once from the ready
	/// event even if that event fires again.
	/// </summary>
	private bool						_isPSDKInitialized;
	/// <summary>
	/// True while any location or a rewarded video is on screen, not only an interstitial; while it
	/// is set, ShowBannerAds does nothing.
	/// </summary>
	private bool 						_isInterstitialShown;
	/// <summary>
	/// Records that this class asked the banner service to show. ShowBannerAds uses it to avoid a
	/// second Show, and HideBannerAds returns early while it is false.
	/// </summary>
	private bool 						_isBannerShown;

	private const double				minAdDelay = 30.0;
	/// <summary>
	/// default(DateTime) means no interstitial has succeeded yet in this run, so the first request
	/// is never throttled.
	/// </summary>
	private DateTime 					lastAdDateTime;

	/// <summary>
	/// HandleLocationLoaded and HandleLocationFailed compare incoming locations with
	/// kSessionStartKey.
	/// </summary>
	public const string kSessionStartKey = "sessionStart";
	public const string kInterstitialKey = "interstitial";
	public const string kMoreAppsKey = "moreApps";

	public bool IsPSDKInitialized
	{
		get { return _isPSDKInitialized; }
	}

	public bool IsInterstitialShown
	{
		get { return _isInterstitialShown; }
	}

	public bool IsBannerShown
	{
		get { return _isBannerShown; }
	}

	/// <summary>
	/// keyValuePairs alternate between key and value, so ("Scene","Menu","Count","3") gives
	/// {Scene=Menu, Count=3}. An odd count throws IndexOutOfRangeException at the unpaired key, and
	/// a repeated key throws from Dictionary.Add.
	/// </summary>
	public static void LogEvent(string eventName, bool isTimed, params string[] keyValuePairs)
	{
		var eventParams = new Dictionary<string, string>();

		for (var i=0; i < keyValuePairs.Length; i+=2)
		{
			eventParams.Add(keyValuePairs[i], keyValuePairs[i+1]);
		}

		// The call returns at once and the event is sent later from a coroutine. With no Instance,
		// StartSGFCoroutine returns null and the event is lost.
		StartSGFCoroutine(LogEventRoutine(eventName, eventParams, isTimed));
	}
	
	static IEnumerator LogEventRoutine(string eventName, Dictionary<string, string> eventParams, bool isTimed)
	{
		// Polls once per frame until the analytics service exists, so events raised before PSDK
		// setup are held rather than dropped.
		while (PSDKMgr.Instance.GetAnalyticsService(true) == null)
		{
			yield return null;
		} 
		
		Debug.Log("<color=white>Logging event = " + eventName + "</color>");
		PSDKMgr.Instance.GetAnalyticsService(true).LogEvent(eventName, eventParams, isTimed);
	}

	/// <summary>
	/// Pairs keyValuePairs the same way as LogEvent and has the same odd-count and duplicate-key
	/// failures.
	/// </summary>
	public static void EndLogEvent(string eventName, params string[] keyValuePairs)
	{
		var eventParams = new Dictionary<string, string>();
		
		for (var i=0; i < keyValuePairs.Length; i+=2)
		{
			eventParams.Add(keyValuePairs[i], keyValuePairs[i+1]);
		}
		
		StartSGFCoroutine(EndLogEventRoutine(eventName, eventParams));
	}
	
	static IEnumerator EndLogEventRoutine(string eventName, Dictionary<string, string> eventParams)
	{
		while (PSDKMgr.Instance.GetAnalyticsService(true) == null)
		{
			yield return null;
		} 
		
		Debug.Log("<color=white>End logging event = " + eventName + "</color>");
		PSDKMgr.Instance.GetAnalyticsService(true).EndLogEvent(eventName, eventParams);
	}

	/// <summary>
	/// Returns null and drops the routine when no RenneVel has run Awake yet, so events logged that
	/// early are lost silently.
	/// </summary>
	public static SGFCoroutine StartSGFCoroutine(IEnumerator routine)
	{
		if (Instance != null) {
			var sgfCoroutine = new SGFCoroutine(routine);
			sgfCoroutine.Coroutine = Instance.StartCoroutine(sgfCoroutine.Run());
			return sgfCoroutine;
		}

		return null; 
	}
	
	/// <summary>
	/// Uses Instance directly, so it expects a RenneVel to have run Awake already.
	/// </summary>
	public static SGFCoroutine<T> StartSGFCoroutine<T>(IEnumerator routine)
	{
		var sgfCoroutine = new SGFCoroutine<T>(routine);
		sgfCoroutine.Coroutine = Instance.StartCoroutine(sgfCoroutine.Run());
		return sgfCoroutine;
	}

	/// <summary>
	/// The most recently woken RenneVel becomes Instance and survives scene loads; the app-shelf
	/// sound handlers play through its AudioSource.
	/// </summary>
	void Awake() {
		Instance = this;
		DontDestroyOnLoad(gameObject);

		if (GetComponent<AudioSource>() == null)
		{
			gameObject.AddComponent<AudioSource>();
		}
    }
	
	// Use this for initialization
	void Start () {
		// Initialize the PSDK with all default services.
		if (PSDKMgr.Instance.Setup(null, null)) {	
			// Set some configuration values.
			PSDKMgr.Instance.GetAppLifecycleManager().SetConfigParams(5 * 60, 60 * 60);
		}
		
		// Initialize Unibill for In-App Purchases
		Unibiller.Initialise();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Each subscription here has a matching removal in OnDisable. Keep the two lists in step, or a
	/// disabled or destroyed component will still receive callbacks.
	/// </summary>
	void OnEnable() {
		PsdkStartupListnerService.Instance.onPsdkReady +=
			PSDKReady;	

		PSDKMgr.Instance.onResumeEvent += 
			PSDKResumeEvent;

		PsdkAppShelfListnerService.Instance.onPlaySoundEvent +=
			HandleAppShelfPlaySound;

		PsdkAppShelfListnerService.Instance.onStartAnimationEndedEvent +=
			HandleAppShelfStartAnimationEnded;

		PsdkLocationListnerService.Instance.onShownEvent +=
			HandleShownEvent;

		PsdkLocationListnerService.Instance.onClosedEvent +=
			HandleClosedEvent;
		
		PsdkLocationListnerService.Instance.onConfigurationLoadedEvent +=
			HandleConfigurationLoaded;
		
		PsdkLocationListnerService.Instance.onLocationFailedEvent +=
			HandleLocationFailed;
		
		PsdkLocationListnerService.Instance.onLocationLoadedEvent +=
			HandleLocationLoaded;
		
		PsdkRewardedAdsListnerService.Instance.adWillShowEvent +=
			HandleRewardedVideoAdWillShow;
		
		PsdkRewardedAdsListnerService.Instance.adDidClosedWithResultEvent +=
			HandleRewardedVideoAdDidClose;
		
		PsdkRewardedAdsListnerService.Instance.adIsNotReadyEvent +=
			HandleRewardedVideoAdIsNotReady;
		
		PsdkRewardedAdsListnerService.Instance.adIsReadyEvent +=
			HandleRewardedVideoAdIsReady;
		
		PsdkBannersListnerService.Instance.onBannerShownEvent +=
			HandleBannerShownEvent;
		
		PsdkBannersListnerService.Instance.onBannerFailedEvent +=
			HandleBannerFailedEvent;
		
		PsdkBannersListnerService.Instance.onBannerConfigurationUpdateEvent +=
			HandleBannerConfigurationUpdateEvent;

		Unibiller.onPurchaseFailed +=
			HandlePurchaseFailed;

		Unibiller.onPurchaseCancelled +=
			HandlePurchaseCancelled;

		Unibiller.onPurchaseCompleteEvent +=
			HandlePurchaseCompleteEvent;

		Unibiller.onTransactionsRestored +=
			HandleTransactionsRestored;
	}

	void OnDisable() {
		PsdkStartupListnerService.Instance.onPsdkReady -=
			PSDKReady;	

		PSDKMgr.Instance.onResumeEvent -= 
			PSDKResumeEvent;

		PsdkAppShelfListnerService.Instance.onPlaySoundEvent -=
			HandleAppShelfPlaySound;

		PsdkAppShelfListnerService.Instance.onStartAnimationEndedEvent -=
			HandleAppShelfStartAnimationEnded;

		PsdkLocationListnerService.Instance.onShownEvent -=
			HandleShownEvent;

		PsdkLocationListnerService.Instance.onClosedEvent -=
			HandleClosedEvent;
		
		PsdkLocationListnerService.Instance.onConfigurationLoadedEvent -=
			HandleConfigurationLoaded;
		
		PsdkLocationListnerService.Instance.onLocationFailedEvent -=
			HandleLocationFailed;
		
		PsdkLocationListnerService.Instance.onLocationLoadedEvent -=
			HandleLocationLoaded;
		
		PsdkRewardedAdsListnerService.Instance.adWillShowEvent -=
			HandleRewardedVideoAdWillShow;
		
		PsdkRewardedAdsListnerService.Instance.adDidClosedWithResultEvent -=
			HandleRewardedVideoAdDidClose;
		
		PsdkRewardedAdsListnerService.Instance.adIsNotReadyEvent -=
			HandleRewardedVideoAdIsNotReady;
		
		PsdkRewardedAdsListnerService.Instance.adIsReadyEvent -=
			HandleRewardedVideoAdIsReady;
		
		PsdkBannersListnerService.Instance.onBannerShownEvent -=
			HandleBannerShownEvent;
		
		PsdkBannersListnerService.Instance.onBannerFailedEvent -=
			HandleBannerFailedEvent;
		
		PsdkBannersListnerService.Instance.onBannerConfigurationUpdateEvent -=
			HandleBannerConfigurationUpdateEvent;
		
		Unibiller.onPurchaseFailed -=
			HandlePurchaseFailed;

		Unibiller.onPurchaseCancelled -=
			HandlePurchaseCancelled;

		Unibiller.onPurchaseCompleteEvent -=
			HandlePurchaseCompleteEvent;

		Unibiller.onTransactionsRestored -=
			HandleTransactionsRestored;
	}

	/// <summary>
	/// On resume (paused is false), tells PSDK the app is ready again. On pause it only logs in
	/// debug builds.
	/// </summary>
	void OnApplicationPause (bool paused) {
		if (paused) {
			DebugLog("Do nothing");
		} else {
			PSDKMgr.Instance.AppIsReady ();
		}
	}

	/// <summary>
	/// Writes to the Unity log only in development builds.
	/// </summary>
	public void DebugLog(string info)
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log(info);
		}
	}
	
	/// <summary>
	/// Does nothing, and tells the caller nothing, when the service is missing or no ad is ready.
	/// The banner is hidden later by HandleRewardedVideoAdWillShow.
	/// </summary>
	public void ShowRewardedVideo()
	{
		var rewardedAds = PSDKMgr.Instance.GetRewardedAdsService();
		
		if (rewardedAds != null &&
		    rewardedAds.IsAdReady()) {
			
			rewardedAds.ShowAd();
		}
	}
	
	/// <summary>
	/// Returns true only when the location is shown successfully. For example, with the last
	/// success at t=100 s, a call at t=120 s gives a delta of 20 &lt; 30 and returns false without
	/// contacting PSDK, while a call at t=135 s goes ahead.
	/// </summary>
	public bool ShowInterstitial(string location = kInterstitialKey)
	{
		if(lastAdDateTime != default(DateTime))
		{
			var deltaTime = (DateTime.Now - lastAdDateTime);
			
			if(deltaTime.TotalSeconds < minAdDelay)
			{
				return false;
			}
		}

		// Show the interstitial
		var status = PSDKMgr.Instance.GetLocationManagerService().Show(location);

		// Check whether the Interstitial was successfully shown
		if(status == LocationMgrStatus.SUCCESS)
		{
			// Only a successful show restarts the 30-second gap, so failed attempts do not push
			// back the next one. Session-start interstitials count toward the gap too.
			lastAdDateTime = DateTime.Now;
			HideBannerAds();
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// When none of the conditions blocks it, the views are repositioned even if the banner was
	/// already up or Show failed.
	/// </summary>
	public void ShowBannerAds()
	{
		// Don't show banner add if:
		// 1) If Interstitial is shown.
		// 2) Game Ads are disabled.
		// 3) If tutorial is not finished.
		// 4) If ScreenController cannot be found.
		if (_isInterstitialShown ||
		    Game.AreAdsDisabled() ||
		    !TutorialManager.HasFinishedTutorial() ||
		    GameObject.FindObjectOfType<ScreenController>() == null)
		{
			return;
		}
		
		var banners = PSDKMgr.Instance.GetBannersService();
		// The flag is set only when Show reports success, so a failed Show leaves it clear and the
		// next call tries again.
		if(_isBannerShown == false && banners != null && banners.Show())
			_isBannerShown = true;
		
		// Banner height changed, so notify the views.
		foreach(var bannerHeightOffset in BannerHeightOffset.multitonList)
		{
			bannerHeightOffset.UpdatePosition();
		}
	}
	
	public void HideBannerAds()
	{	
		// Banner was not shown, do not do anything.
		if(_isBannerShown == false)
			return;
		
		// Hide Banner
		var banners = PSDKMgr.Instance.GetBannersService();
		// The service hides only an active banner; the flag is cleared in any case, so a later
		// ShowBannerAds shows one again.
		if(_isBannerShown == true && banners != null && banners.IsActive())
		{
			PSDKMgr.Instance.GetBannersService().Hide();
		}
		_isBannerShown = false;
		
		// Banner height changed, so notify the views.
		foreach(var bannerHeightOffset in BannerHeightOffset.multitonList)
		{
			bannerHeightOffset.UpdatePosition();
		}
	}
	
	public void ShowAppShelf(string location = kMoreAppsKey)
	{
		// The More_Apps event is logged before readiness is checked, so the click is counted even
		// when the shelf is not shown.
		RenneVel.LogEvent("More_Apps", false, "Clicked_From_Scene", ScreenController.GetScreenController().lastSceneName);

		var appShelf = PSDKMgr.Instance.GetAppShelf ();

		// Display App Shelf only if it's ready.
		if (appShelf != null &&
		    appShelf.IsLocationReady (location)) {
			var status = PSDKMgr.Instance.GetLocationManagerService ().Show (location);

			if(status == LocationMgrStatus.SUCCESS)
			{
				// Hide banner when App Shelf is shown successfully.
				HideBannerAds();
			}
		}
	}
	
	public void CloseAppShelf()
	{
		PSDKMgr.Instance.GetAppShelf ().Close ();
	}
	
	/// <summary>
	/// Attached in OnEnable, so AppIsReady here comes after all of this class's handlers are in
	/// place.
	/// </summary>
	private void PSDKReady() {
		if(_isPSDKInitialized == false) {
			DebugLog("PSDK is Ready");
			
			_isPSDKInitialized = true;
			
			// ***
			// Important: After all the listeners are attached (like AdServix's),
			//            tell PSDK its listeners are ready and actions can take
			//            place with their service.
			// ***
			PSDKMgr.Instance.AppIsReady ();
		}
	}
	
	private void PSDKResumeEvent(AppLifeCycleResumeState rs) {
		DebugLog("PSDK resumed with state: " + rs);
	}
	
	/// <summary>
	/// Fires for any shown location, including the app shelf and the session-start interstitial. It
	/// mutes all audio through AudioListener.volume, and HandleClosedEvent sets the volume back to
	/// 1.
	/// </summary>
	private void HandleShownEvent(string location)
	{
		DebugLog("Handle Shown Event");
		
		_isInterstitialShown = true;
		HideBannerAds();
		AudioListener.volume = 0;
	}
	
	private void HandleClosedEvent(string location)
	{
		DebugLog("Handle Closed Event");
		
		_isInterstitialShown = false;
		// ShowBannerAds may still refuse here, for example before the tutorial is finished.
		ShowBannerAds();
		AudioListener.volume = 1;
	}
	
	private void HandleConfigurationLoaded()
	{
		DebugLog("Handle Configuration Loaded");
	}
	
	/// <summary>
	/// Only a failed session-start location brings up a banner; other failures are just logged.
	/// </summary>
	private void HandleLocationFailed(string location, string psdkError)
	{
		DebugLog("Handle Location Failed.  Location: " + location + " psdkError: " + psdkError);
		
		// Show a banner if session-start fails to load an interstitial.
		if(location == kSessionStartKey)
		{
			ShowBannerAds();
		}
	}
	
	private void HandleLocationLoaded(string location)
	{
		DebugLog("Handle Location Loaded.  Location: " + location);
		
		// Show the interstitial as soon as it's loaded.
		if(location == kSessionStartKey)
		{
			// Still subject to the 30-second gap, and the result is ignored, so a throttled
			// session-start interstitial is skipped.
			ShowInterstitial(kSessionStartKey);
		}
	}
	
	private void HandleRewardedVideoAdIsReady()
	{
		DebugLog("Handle Rewarded Video Ad Is Ready");
	}
	
	private void HandleRewardedVideoAdIsNotReady()
	{
		DebugLog("Handle Rewarded Video Ad Is Not Ready");
	}
	
	private void HandleRewardedVideoAdWillShow()
	{
		DebugLog("Handle Rewarded Video Ad Will Show");

		// Rewarded videos share the on-screen flag with locations so the banner stays hidden, but
		// unlike HandleShownEvent this handler does not mute audio.
		_isInterstitialShown = true;
		HideBannerAds();
	}
	
	private void HandleRewardedVideoAdDidClose(bool rewarded)
	{
		DebugLog("Handle Rewarded Video Ad Did Close");

		// The banner is requested again whether or not the reward was granted.
		_isInterstitialShown = false;
		ShowBannerAds();
	}
	
	private void HandleBannerConfigurationUpdateEvent()
	{
		DebugLog("Handle Banner Configuration Update Event.");
	}
	
	private void HandleBannerFailedEvent()
	{
		DebugLog("Handle Banner Failed Event.");
	}
	
	private void HandleBannerShownEvent()
	{
		DebugLog("Handle Banner Shown Event");
	}

	private void HandleAppShelfPlaySound(AudioClip ac)
	{
		DebugLog("Handle App Shelf Play Sound");
		
		// Replaces the current clip, so only one app-shelf sound plays at a time on this object's
		// AudioSource.
		audio.clip = ac;
		audio.Play();
	}
	
	private void HandleAppShelfStartAnimationEnded()
	{
		DebugLog("Handle App Shelf Start Animation Ended");
		audio.Stop();
	}

	private void HandlePurchaseFailed(PurchasableItem item) {
		DebugLog("Handle Purchase Failed");
		
		// The reason is "Uknown" when the item is still available to purchase and "Invalid Product
		// ID" otherwise.
		RenneVel.LogEvent("Failed_Purchase", false,"Failed_Reason", 
		                  item.AvailableToPurchase ? "Uknown" : "Invalid Product ID" );
	}

	private void HandlePurchaseCancelled(PurchasableItem item) {
		DebugLog("Handle Purchase Cancelled");
	}
	
	private void HandlePurchaseCompleteEvent(PurchaseEvent purchaseEvent) {
		DebugLog("Handle Purchase Complete Event");
		
		// Session_Number falls back to 1 and Game_Duration falls back to RealTime.time when the
		// PlayerPrefs keys are missing.
		RenneVel.LogEvent("On_SuccessPurchase", false, "Scene_Name", 
		                  ScreenController.GetScreenController().lastSceneName, 
		                  "Session_Number",
		                  UnityEngine.PlayerPrefs.GetInt(RealTime.totalSessionsKey, 1).ToString(), "Game_Duration",
		                  UnityEngine.PlayerPrefs.GetFloat(RealTime.totalRealTimeKey, RealTime.time).ToString());                  
		
		var purchasedItem = purchaseEvent.PurchasedItem;
		
		if(purchasedItem != null)
		{
			// Report to AppsFlyer
			var appsFlyer = PsdkSingleton<PSDKMgr>.Instance.GetAppsFlyerService();
			
			if(appsFlyer != null) {
				try {

					// Keeps only digits and dots from the localized price, so "$1,299.00" becomes
					// "1299.00" before it is reported with the ISO currency code.
					string result = new String(purchasedItem.localizedPriceString.Where(c => char.IsDigit(c) || c == '.').ToArray());


					appsFlyer.ReportPurchase(result, purchasedItem.isoCurrencySymbol);
					DebugLog("AppsFlyer::ReportPurchase \u00AD " + result + " " + purchasedItem.isoCurrencySymbol);
				} 
				catch(Exception e) {
					// Errors from parsing the price or reporting it are logged and swallowed, so
					// the purchase-complete handler still finishes.
					Debug.LogException(e);
				}
			}
		}
	}
	
	private void HandleTransactionsRestored(bool restored) {
		DebugLog("Handle Transactions Restored");
	}

}
