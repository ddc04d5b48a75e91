/*
 * Runs the game's scripts inside the engine emulation: each test builds GameObjects with
 * AddComponent, advances time with Host.Frame or Run, then checks transforms, component fields,
 * PlayerPrefs, files and the console text gathered in Log. The constructor resets the shared
 * statics the scripts read and redirects Console output, so each test sees only its own effects.
 * Outward service calls show up as console lines starting "PSDK: ", and the assertions match on
 * those lines.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using TabTale.Plugins.PSDK;
using UnityEngine;
using Xunit;

// The scripts run as the engine runs them, through the engine stand-in's frame loop. Its state is
// static, so the tests are one class, run one at a time, each from an empty scene.
public class ScriptTests
{
	/// <summary>
	/// Indices of the rate-us popup's buttons, which RateUsPrefab.ScreenPoint turns into the point
	/// a tap lands on.
	/// </summary>
	const int never = 0, later = 1, now = 2, close = 3;

	/// <summary>
	/// Receives everything written to Console during one test once the constructor routes
	/// Console.Out here; Log reads it back.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	static ScriptTests()
	{
		// Set once for the whole run, so all tests share one temporary data folder; files a test
		// writes stay there, because only PlayerPrefs are cleared between tests.
		Application.persistentDataPath = Directory.CreateTempSubdirectory("script-tests").FullName;
	}

	public ScriptTests()
	{
		// Host.Clear empties the scene and frame loop. The next lines reset the singleton, saved
		// preferences, RenneVel.Instance and screen values, so nothing from an earlier test leaks
		// in.
		Host.Clear();
		PsdkSingleton<PSDKMgr>.Reset();
		PlayerPrefs.DeleteAll();
		RenneVel.Instance = null;
		// An 800x480 landscape screen is the starting point the camera-anchor test's first
		// expectation is computed from.
		Screen.width = 800;
		Screen.height = 480;
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		System.Console.SetOut(output);
	}

	string Log { get { return output.ToString(); } }

	/// <summary>
	/// T goes on a new, active GameObject named after the type, so its Awake and OnEnable run
	/// before Add returns; anything frame-driven waits for Host.Frame.
	/// </summary>
	static T Add<T>() where T : Component, new()
	{
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}

	/// <summary>
	/// Steps the loop in 0.1 s frames, so Run(1.5f) gives 15 frames and Run(1f) gives 10.
	/// </summary>
	static void Run(float seconds)
	{
		for (int frame = 0; frame < seconds * 10f; frame++)
			Host.Frame(0.1f);
	}

	/// <summary>
	/// Marks the tutorial finished and puts a ScreenController whose lastSceneName is Menu beside
	/// RenneVel, then runs one frame so RenneVel's set-up has happened; the ad tests log Menu as
	/// their scene because of this.
	/// </summary>
	static RenneVel StartAdScene()
	{
		PlayerPrefs.SetInt(TutorialManager.kFinishedTutorialKey, 1);
		var renneVel = Add<RenneVel>();
		renneVel.gameObject.AddComponent<ScreenController>().lastSceneName = "Menu";
		Host.Frame(0.1f);
		return renneVel;
	}

	[Fact]
	public void AppsFlyerDemoReportsItsPurchaseOncePsdkIsSetUp()
	{
		Add<AppsFlyerDemoScript>();
		// Nothing is reported while only Awake and OnEnable have run; the purchase line appears
		// after the first frame.
		Assert.DoesNotContain("AppsFlyer", Log);
		Host.Frame(0.1f);
		Assert.Contains("PSDK: AppsFlyer purchase 555 USD", Log);
	}

	[Fact]
	public void AutoDestructRemovesOrOnlyDeactivatesItsEffectOnceAllItsParticlesDie()
	{
		foreach (var onlyDeactivate in new[] { false, true })
		{
			var effect = new GameObject("effect");
			effect.AddComponent<ParticleSystem>().duration = 1f;
			var child = new GameObject("child");
			child.transform.parent = effect.transform;
			child.AddComponent<ParticleSystem>().duration = 2f;
			effect.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = onlyDeactivate;
			// At 1.5 s the parent's 1 s system has ended but the child's 2 s one has not, so the
			// effect must stay active; at 2.5 s both are done.
			Run(1.5f);
			Assert.True(effect.activeSelf);
			Run(1f);
			Assert.False(effect.activeSelf);
			// The implicit bool turns false once the object is destroyed, so it equals
			// OnlyDeactivate: destroyed when false, only switched off when true.
			Assert.Equal(onlyDeactivate, (bool)effect);
		}
	}

	[Fact]
	public void AutoRotateTurnsByRotationTimesDeltaTimeInItsSpace()
	{
		var tilt = Quaternion.Euler(new Vector3(90f, 0f, 0f));
		var turn = Quaternion.Euler(new Vector3(0f, 0f, 45f));
		foreach (var space in new[] { Space.Self, Space.World })
		{
			var rotator = Add<CFX_AutoRotate>();
			rotator.transform.rotation = tilt;
			rotator.rotation = new Vector3(0f, 0f, 90f);
			rotator.space = space;
			// One 0.5 s frame at 90 degrees per second about z is the 45-degree turn. Self applies
			// it after the tilt (tilt * turn) and World before it (turn * tilt); with a 90-degree
			// tilt about x, the two results differ.
			Host.Frame(0.5f);
			Assert.Equal(space == Space.Self ? tilt * turn : turn * tilt, rotator.transform.rotation);
		}
	}

	[Fact]
	public void DemoCameraOrbitsItsCentreAboutWorldUpUntilRotatingIsOff()
	{
		var centre = new GameObject("centre");
		centre.transform.position = new Vector3(1f, 0f, 0f);
		var orbiter = Add<CFX_Demo_RotateCamera>();
		orbiter.rotationCenter = centre.transform;
		orbiter.transform.position = new Vector3(1f, 0f, -10f);
		orbiter.speed = 90f;
		// In one 1 s frame at 90 degrees per second, the offset (0, 0, -10) from the centre turns
		// a quarter about up to (-10, 0, 0), so the camera lands at (1 - 10, 0, 0).
		Host.Frame(1f);
		Assert.Equal(new Vector3(-9f, 0f, 0f), orbiter.transform.position);
		CFX_Demo_RotateCamera.rotating = false;
		Host.Frame(1f);
		// The constructor never resets this static flag, so it is switched back on before any
		// assertion can fail and leave it off for later tests.
		CFX_Demo_RotateCamera.rotating = true;
		Assert.Equal(new Vector3(-9f, 0f, 0f), orbiter.transform.position);
	}

	[Fact]
	public void GldDemoLogsEachPairOfTheInfoDataOrAnErrorWithoutIt()
	{
		Add<DemoPsdkGldScript>();
		Assert.Contains("GLD Key: version, GLD Value: 1.0", Log);
		Assert.Contains("GLD Key: levels, GLD Value: 1", Log);
		// A new empty folder holds no game data, so the second script must log the error; EndsWith
		// checks that the error is the last thing written.
		PSDKMgr.Instance.gameDataFolder = Directory.CreateTempSubdirectory().FullName;
		Add<DemoPsdkGldScript>();
		Assert.EndsWith("Error: GLD plist is null.\n", Log);
	}

	/// <summary>
	/// Null once the popup's object is destroyed or switched off, because FindObjectsOfType keeps
	/// only components on active objects.
	/// </summary>
	static RateUsManager Popup { get { return Object.FindObjectOfType<RateUsManager>(); } }

	/// <summary>
	/// Puts Input.mousePosition on the button's screen point, then sends the message to every
	/// component of the popup's object; with no popup open, Popup is null and this throws.
	/// </summary>
	static void Mouse(string message, int button)
	{
		Input.mousePosition = RateUsPrefab.ScreenPoint(button);
		Popup.gameObject.SendMessage(message);
	}

	/// <summary>
	/// A press and release on the same button; calling Mouse directly can split them over two
	/// buttons.
	/// </summary>
	static void Tap(int button)
	{
		Mouse("OnMouseDown", button);
		Mouse("OnMouseUp", button);
	}

	[Fact]
	public void RateUsPopupShowsUntilNeverIsSavedAndEachButtonOrEscapeClosesIt()
	{
		RateUsPrefab.Build();
		var uiCamera = Add<UICamera>();
		RateUsManager.ShowPopup();
		// Showing the popup switches the UICamera off. Closing with now switches it back on and
		// opens a URL.
		Assert.False(uiCamera.enabled);
		Tap(now);
		Assert.Null(Popup);
		Assert.True(uiCamera.enabled);
		Assert.Contains("play.google.com", Application.lastOpenedURL);

		RateUsManager.ShowPopup();
		Tap(close);
		Assert.Null(Popup);
		RateUsManager.ShowPopup();
		// Taps are messages delivered at once, but Escape is a key press, so it is checked only
		// after a frame has run.
		Host.PressKey(KeyCode.Escape);
		Host.Frame(0.1f);
		Assert.Null(Popup);

		// A press on one button released over another counts as no tap, and the popup stays open.
		RateUsManager.ShowPopup();
		Mouse("OnMouseDown", later);
		Mouse("OnMouseUp", now);
		Assert.NotNull(Popup);
		// Tapping never, even twice, saves nothing by itself, and closing afterwards drops it, so
		// NeverRateUsAgain is still 0.
		Tap(never);
		Tap(never);
		Tap(close);
		Assert.Equal(0, PlayerPrefs.GetInt("NeverRateUsAgain"));
		RateUsManager.ShowPopup();
		// Only never followed by later in the same showing stores 1 and closes the popup; from
		// then on ShowPopup opens nothing.
		Tap(never);
		Assert.Equal(0, PlayerPrefs.GetInt("NeverRateUsAgain"));
		Tap(later);
		Assert.Null(Popup);
		Assert.Equal(1, PlayerPrefs.GetInt("NeverRateUsAgain"));
		RateUsManager.ShowPopup();
		Assert.Null(Popup);
	}

	[Fact]
	public void LoggedEventsReachAnalyticsWithTheirPairsOncePsdkIsSetUp()
	{
		Add<RenneVel>();
		// The trailing strings are key, value pairs: "Level", "3", "Mode", "Hard" become {Level=3,
		// Mode=Hard}, and true marks the event as timed.
		RenneVel.LogEvent("Level_Start", true, "Level", "3", "Mode", "Hard");
		RenneVel.EndLogEvent("Level_Start", "Level", "3");
		// Both calls come before RenneVel's first frame, and their lines appear only after that
		// frame has run.
		Assert.DoesNotContain("PSDK: ", Log);
		Host.Frame(0.1f);
		Assert.Contains("PSDK: event Level_Start {Level=3, Mode=Hard} (timed)", Log);
		Assert.Contains("PSDK: end event Level_Start {Level=3}", Log);
	}

	[Fact]
	public void SgfCoroutinesRunToTheirEndAndTheGenericOneKeepsItsResult()
	{
		Add<RenneVel>();
		var steps = new List<string>();
		IEnumerator Routine()
		{
			yield return null;
			yield return 42;
			yield return new WaitForSeconds(1f);
			steps.Add("done");
		}
		RenneVel.StartSGFCoroutine(Routine());
		var withResult = RenneVel.StartSGFCoroutine<int>(Routine());
		// Each copy waits one frame after null and one after 42, then 1 s from the frame it
		// reached the wait. After 1 s of frames neither copy has finished; by 1.5 s both have
		// added done to the shared list.
		Run(1f);
		Assert.Empty(steps);
		Run(0.5f);
		Assert.Equal(2, steps.Count);
		// The generic version keeps 42, the only int the routine yields, as its Value.
		Assert.Equal(42, withResult.Value);
	}

	[Fact]
	public void RenneVelSetsPsdkUpAndAnswersReadyOnceAndEachResume()
	{
		var renneVel = Add<RenneVel>();
		Host.Frame(0.1f);
		Assert.True(renneVel.IsPSDKInitialized);
		Assert.Contains("PSDK: life cycle 300, 3600", Log);
		// Raising the ready callback logs "app is ready" once; a pause adds nothing, and each
		// resume logs it again.
		PsdkStartupListnerService.Instance.onPsdkReady();
		renneVel.gameObject.SendMessage("OnApplicationPause", true);
		Assert.Single(Regex.Matches(Log, "app is ready"));
		renneVel.gameObject.SendMessage("OnApplicationPause", false);
		Assert.Equal(2, Regex.Matches(Log, "app is ready").Count);
	}

	[Fact]
	public void InterstitialShowsWhenLoadedButNotWithin30SecondsOfAShownOne()
	{
		var renneVel = StartAdScene();
		var locations = PsdkLocationListnerService.Instance;
		Assert.False(renneVel.ShowInterstitial());
		locations.onLocationFailedEvent(RenneVel.kInterstitialKey, "no fill");
		Assert.False(renneVel.IsBannerShown);
		// Only a failed session-start location falls back to the banner; a failed interstitial
		// location leaves it hidden.
		locations.onLocationFailedEvent(RenneVel.kSessionStartKey, "no fill");
		Assert.True(renneVel.IsBannerShown);

		// The session-start location is marked loaded before its event is raised. RenneVel answers
		// by showing it as an interstitial and hiding the banner.
		PSDKMgr.Instance.loadedLocations.Add(RenneVel.kSessionStartKey);
		locations.onLocationLoadedEvent(RenneVel.kSessionStartKey);
		Assert.True(renneVel.IsInterstitialShown);
		Assert.False(renneVel.IsBannerShown);
		locations.onClosedEvent(RenneVel.kSessionStartKey);
		PSDKMgr.Instance.loadedLocations.Add(RenneVel.kInterstitialKey);
		// No frame has run since the session-start ad was shown, so far less than 30 s has passed,
		// and the loaded interstitial is refused.
		Assert.False(renneVel.ShowInterstitial());
	}

	[Fact]
	public void BannerShowsOnlyWhenAllowedAndMovesTheOffsetViews()
	{
		var renneVel = Add<RenneVel>();
		var view = Add<BannerHeightOffset>();
		Host.Frame(0.1f);
		PlayerPrefs.SetInt(TutorialManager.kFinishedTutorialKey, 1);
		// Three blockers are tried one at a time: no ScreenController in the scene, an unfinished
		// tutorial, and Game.kAdsDisabledKey set to 1. The banner shows only once all three are
		// cleared.
		renneVel.ShowBannerAds();
		Assert.False(renneVel.IsBannerShown);
		Add<ScreenController>();
		PlayerPrefs.SetInt(TutorialManager.kFinishedTutorialKey, 0);
		renneVel.ShowBannerAds();
		Assert.False(renneVel.IsBannerShown);
		PlayerPrefs.SetInt(TutorialManager.kFinishedTutorialKey, 1);
		PlayerPrefs.SetInt(Game.kAdsDisabledKey, 1);
		renneVel.ShowBannerAds();
		Assert.False(renneVel.IsBannerShown);

		PlayerPrefs.SetInt(Game.kAdsDisabledKey, 0);
		renneVel.ShowBannerAds();
		Assert.True(renneVel.IsBannerShown);
		// A shown banner moves each BannerHeightOffset view from the origin to Vector3.up, and
		// hiding the banner puts the view back at zero.
		Assert.Equal(Vector3.up, view.transform.position);
		renneVel.HideBannerAds();
		Assert.False(renneVel.IsBannerShown);
		Assert.Equal(Vector3.zero, view.transform.position);
		renneVel.ShowBannerAds();
		// Hiding PSDKMgr directly and then hiding and showing the banner again must leave the
		// manager active.
		PSDKMgr.Instance.Hide();
		renneVel.HideBannerAds();
		renneVel.ShowBannerAds();
		Assert.True(PSDKMgr.Instance.IsActive());
	}

	[Fact]
	public void AdsMuteAndHideTheBannerWhileUpAndRestoreThemOnClose()
	{
		var renneVel = StartAdScene();
		renneVel.ShowBannerAds();
		PSDKMgr.Instance.loadedLocations.Add(RenneVel.kInterstitialKey);
		Assert.True(renneVel.ShowInterstitial());
		// A banner request made while the interstitial is up is not honoured, and sound stays at
		// 0. The close event brings back both the banner and full volume.
		renneVel.ShowBannerAds();
		Assert.False(renneVel.IsBannerShown);
		Assert.Equal(0f, AudioListener.volume);
		PsdkLocationListnerService.Instance.onClosedEvent(RenneVel.kInterstitialKey);
		Assert.True(renneVel.IsBannerShown);
		Assert.Equal(1f, AudioListener.volume);

		var rewarded = PsdkRewardedAdsListnerService.Instance;
		renneVel.ShowRewardedVideo();
		// Nothing is logged while rewardedAdReady is false.
		Assert.DoesNotContain("rewarded video", Log);
		PSDKMgr.Instance.rewardedAdReady = true;
		renneVel.ShowRewardedVideo();
		Assert.Contains("PSDK: shows a rewarded video", Log);
		// The banner goes away with the rewarded ad's will-show event and returns on its close.
		rewarded.adWillShowEvent();
		Assert.False(renneVel.IsBannerShown);
		rewarded.adDidClosedWithResultEvent(true);
		Assert.True(renneVel.IsBannerShown);
	}

	[Fact]
	public void AppShelfIsLoggedAndShownOnlyWhenReadyAndPlaysItsSound()
	{
		var renneVel = StartAdScene();
		renneVel.ShowBannerAds();
		// The click is logged with the scene set by StartAdScene even when the shelf is not
		// loaded; in that case nothing else happens and the banner stays.
		renneVel.ShowAppShelf();
		Assert.Contains("PSDK: event More_Apps {Clicked_From_Scene=Menu}", Log);
		Assert.True(renneVel.IsBannerShown);
		PSDKMgr.Instance.loadedLocations.Add(RenneVel.kMoreAppsKey);
		renneVel.ShowAppShelf();
		Assert.Contains("PSDK: shows moreApps", Log);
		Assert.False(renneVel.IsBannerShown);
		renneVel.CloseAppShelf();
		Assert.EndsWith("PSDK: app shelf closed\n", Log);

		// The shelf's sound events drive the AudioSource on RenneVel's object: a clip starts
		// playing on the sound event and stops when the start animation ends.
		var clip = new AudioClip();
		PsdkAppShelfListnerService.Instance.onPlaySoundEvent(clip);
		Assert.Same(clip, renneVel.audio.clip);
		Assert.True(renneVel.audio.isPlaying);
		PsdkAppShelfListnerService.Instance.onStartAnimationEndedEvent();
		Assert.False(renneVel.audio.isPlaying);
	}

	[Fact]
	public void PurchasesLogFailuresAndReportCompletedOnesToAppsFlyer()
	{
		StartAdScene();
		// An item that is not available to purchase is reported with the reason Invalid Product
		// ID.
		Unibiller.onPurchaseFailed(new PurchasableItem { AvailableToPurchase = false });
		Assert.Contains("PSDK: event Failed_Purchase {Failed_Reason=Invalid Product ID}", Log);
		var item = new PurchasableItem { AvailableToPurchase = true, localizedPriceString = "$1.99", isoCurrencySymbol = "USD" };
		Unibiller.onPurchaseCompleteEvent(new PurchaseEvent { PurchasedItem = item });
		Assert.Contains("PSDK: event On_SuccessPurchase {Scene_Name=Menu, Session_Number=1, Game_Duration=", Log);
		// The price is sent as the number taken from the localized string ("$1.99" becomes 1.99)
		// together with the item's currency code.
		Assert.Contains("PSDK: AppsFlyer purchase 1.99 USD", Log);
	}

	[Fact]
	public void TextFilesAreWrittenAndReadBackInTheDataFolderOrASubFolder()
	{
		TextFileHelper.WriteFile("top", "a.txt");
		// The same file name at the top level and in the saves subfolder are two separate files,
		// and writing the second leaves the first alone.
		TextFileHelper.WriteFile("inner", "a.txt", "saves");
		Assert.Equal("top", TextFileHelper.ReadFile("a.txt"));
		Assert.Equal("inner", TextFileHelper.ReadFile("a.txt", "saves"));
		// A null write does not throw, and reading that file gives null.
		TextFileHelper.WriteFile(null, "b.txt");
		Assert.Null(TextFileHelper.ReadFile("b.txt"));
	}

	[Fact]
	public void ProgressBarTweensFromItsValueToTheTargetOrJumpsWithNoDuration()
	{
		var bar = Add<tk2dUIProgressBar>();
		bar.Value = 0.2f;
		TweenProgressBarTk2d.Begin(bar.gameObject, 1f, 0.6f);
		// Halfway through the 1 s tween the value is 0.2 + (0.6 - 0.2) * 0.5 = 0.4. The next 0.6 s
		// frame passes the end, and the value stops at 0.6.
		Host.Frame(0.5f);
		Assert.Equal(0.4f, bar.Value, 4);
		Host.Frame(0.6f);
		Assert.Equal(0.6f, bar.Value, 4);
		// With a duration of 0 the target is set at once, before any frame runs.
		TweenProgressBarTk2d.Begin(bar.gameObject, 0f, 0.1f);
		Assert.Equal(0.1f, bar.Value, 4);
	}

	[Fact]
	public void ImageButtonShowsTheSpriteOfItsState()
	{
		var button = new GameObject("button");
		button.AddComponent<BoxCollider>();
		var sprite = button.AddComponent<tk2dBaseSprite>();
		var imageButton = button.AddComponent<UIImageButtonTk2d>();
		imageButton.normalSprite = "normal";
		imageButton.hoverSprite = "hover";
		imageButton.pressedSprite = "pressed";
		imageButton.disabledSprite = "disabled";

		// UICamera.hoveredObject stays on the button while it is hovered and is cleared before the
		// hover ends; while it is set, releasing a press shows the hover sprite.
		UICamera.hoveredObject = button;
		button.SendMessage("OnHover", true);
		Assert.Equal("hover", sprite.spriteName);
		button.SendMessage("OnPress", true);
		Assert.Equal("pressed", sprite.spriteName);
		button.SendMessage("OnPress", false);
		Assert.Equal("hover", sprite.spriteName);
		UICamera.hoveredObject = null;
		button.SendMessage("OnHover", false);
		Assert.Equal("normal", sprite.spriteName);
		imageButton.isEnabled = false;
		button.SendMessage("OnHover", true);
		Assert.Equal("disabled", sprite.spriteName);
	}

	[Fact]
	public void CameraAnchorFollowsTheMainCamerasCornerForTheScreensOrientation()
	{
		Add<OrientationManager>();
		var camera = new GameObject("camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		camera.AddComponent<tk2dCamera>();
		var anchored = new GameObject("anchored");
		anchored.transform.parent = camera.transform;
		var anchor = anchored.AddComponent<tk2dCustomCameraAnchor>();
		anchor.LandscapeAnchorPoint = tk2dBaseSprite.Anchor.UpperRight;
		anchor.PortraitAnchorPoint = tk2dBaseSprite.Anchor.LowerCenter;
		anchored.AddComponent<tk2dCustomCameraAnchorCameraSetter>();
		Host.Frame(0.1f);
		// This is the upper right of an 800x480 view with a half-height of 5 units: y = 5 and x =
		// 5 * 800 / 480 = 25 / 3.
		Assert.Equal(new Vector3(25f / 3f, 5f, 0f), anchored.transform.localPosition);

		Screen.width = 480;
		Screen.height = 800;
		// OrientationManager's per-frame check picks up this change during the frame below.
		Screen.orientation = ScreenOrientation.Portrait;
		Host.Frame(0.1f);
		// LowerCenter on a 480x800 screen gives x = 0 and y = -5, so the half-height is 5 units in
		// this orientation too.
		Assert.Equal(new Vector3(0f, -5f, 0f), anchored.transform.localPosition);
		// portraitAnchor is a private field; setting it to 1 through Host.SetField shows that
		// PortraitAnchorPoint reads it and yields UpperCenter.
		Host.SetField(anchor, "portraitAnchor", 1);
		Assert.Equal(tk2dBaseSprite.Anchor.UpperCenter, anchor.PortraitAnchorPoint);
	}

	[Fact]
	public void AnimatorPlaysItsDefaultClipFromARandomTimeWithinFramesTimesFps()
	{
		var animator = Add<tk2dSpriteAnimator>();
		animator.DefaultClip = new tk2dSpriteAnimationClip { frames = new string[8], fps = 12f };
		// Because the object is active, the random-start component runs when it is added, so the
		// default clip is already playing without a frame.
		animator.gameObject.AddComponent<tk2dSpriteAnimatorPlayRandomStartingFrame>();
		Assert.Same(animator.DefaultClip, animator.CurrentClip);
		Assert.Equal(12f, animator.ClipFps);
		// Eight frames at 12 fps put the upper bound of the random start at 8 * 12 = 96.
		Assert.InRange(animator.ClipTime, 0f, 96f);
	}
}
