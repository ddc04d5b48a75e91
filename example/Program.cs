// The start: plays the engine's part. It builds one scene in code, as the engine would load it from
// the game's scene, then runs its frames with what a player and the SDK would do, printing as it goes.
using System;
using TabTale.Plugins.PSDK;
using UnityEngine;

PlayerPrefs.DeleteAll();
PlayerPrefs.SetInt(TutorialManager.kFinishedTutorialKey, 1);

// The game's managers, and a view that makes room for the banner
var managers = new GameObject("Managers");
var renneVel = managers.AddComponent<RenneVel>();
managers.AddComponent<ScreenController>().lastSceneName = "MainMenu";
managers.AddComponent<OrientationManager>();
var hud = new GameObject("HUD");
hud.AddComponent<BannerHeightOffset>();

// The main camera, and a pause button anchored to its corner
var mainCamera = new GameObject("Main Camera") { tag = "MainCamera" };
mainCamera.AddComponent<Camera>();
mainCamera.AddComponent<tk2dCamera>();
var pauseButton = new GameObject("Pause Button");
pauseButton.transform.parent = mainCamera.transform;
var anchor = pauseButton.AddComponent<tk2dCustomCameraAnchor>();
anchor.LandscapeAnchorPoint = tk2dBaseSprite.Anchor.UpperRight;
anchor.PortraitAnchorPoint = tk2dBaseSprite.Anchor.LowerCenter;
pauseButton.AddComponent<tk2dCustomCameraAnchorCameraSetter>();

// Effects: a spinning cube, a camera orbiting it, an explosion that removes itself
var cube = new GameObject("Cube");
cube.AddComponent<CFX_AutoRotate>().rotation = new Vector3(0f, 90f, 0f);
var demoCamera = new GameObject("Demo Camera");
demoCamera.transform.position = new Vector3(0f, 0f, -10f);
demoCamera.AddComponent<CFX_Demo_RotateCamera>().rotationCenter = cube.transform;
var explosion = new GameObject("Explosion");
explosion.AddComponent<ParticleSystem>().duration = 1f;
explosion.AddComponent<CFX_AutoDestructShuriken>();

// The PSDK demos; the game level data demo reads src/Info.json
new GameObject("AppsFlyer Demo").AddComponent<AppsFlyerDemoScript>();
new GameObject("GLD Demo").AddComponent<DemoPsdkGldScript>();

// The UI: a progress bar, an image button, an animated coin
var bar = new GameObject("Progress Bar").AddComponent<tk2dUIProgressBar>();
var playButton = new GameObject("Play Button");
playButton.AddComponent<BoxCollider>();
var playSprite = playButton.AddComponent<tk2dBaseSprite>();
var imageButton = playButton.AddComponent<UIImageButtonTk2d>();
imageButton.normalSprite = "play"; imageButton.hoverSprite = "play_hover";
imageButton.pressedSprite = "play_pressed"; imageButton.disabledSprite = "play_disabled";
var coin = new GameObject("Coin").AddComponent<tk2dSpriteAnimator>();
coin.DefaultClip = new tk2dSpriteAnimationClip { frames = new[] { "coin1", "coin2", "coin3", "coin4" }, fps = 12f };
coin.gameObject.AddComponent<tk2dSpriteAnimatorPlayRandomStartingFrame>();
Console.WriteLine("Coin starts at " + coin.ClipTime + " s, frame " + coin.CurrentFrame);

// The rate-us popup asset, and the UI camera that it switches off while it is up
RateUsPrefab.Build();
var uiCamera = new GameObject("UI Root").AddComponent<UICamera>();

void Run(float seconds)
{
	for (int frame = 0; frame < seconds * 10f; frame++)
		Host.Frame(0.1f);
}

// A tap on a popup button
void Click(int button)
{
	Input.mousePosition = RateUsPrefab.ScreenPoint(button);
	var shown = GameObject.FindObjectOfType<RateUsManager>().gameObject;
	shown.SendMessage("OnMouseDown");
	shown.SendMessage("OnMouseUp");
	Run(0.1f);
}

Run(1f);
Console.WriteLine("Cube rotation " + cube.transform.rotation + ", demo camera at " + demoCamera.transform.position);
Console.WriteLine("Pause button at " + pauseButton.transform.localPosition);

TweenProgressBarTk2d.Begin(bar.gameObject, 1f, 0.75f);
Run(0.5f);
Console.WriteLine("Progress bar at " + bar.Value);
Run(0.6f);
Console.WriteLine("Progress bar at " + bar.Value);

UICamera.hoveredObject = playButton;
playButton.SendMessage("OnHover", true);
Console.WriteLine("Play button hovered: " + playSprite.spriteName);
playButton.SendMessage("OnPress", true);
Console.WriteLine("Play button pressed: " + playSprite.spriteName);
playButton.SendMessage("OnPress", false);
Console.WriteLine("Play button released: " + playSprite.spriteName);
imageButton.isEnabled = false;
Console.WriteLine("Play button disabled: " + playSprite.spriteName);

RateUsManager.ShowPopup();
Console.WriteLine("Rate-us popup up, UI camera enabled: " + uiCamera.enabled);
Click(2);
Console.WriteLine("Rated now, UI camera enabled: " + uiCamera.enabled);
RateUsManager.ShowPopup();
Click(0);
Click(1);
Console.WriteLine("Never, then later: saved " + PlayerPrefs.GetInt("NeverRateUsAgain"));
RateUsManager.ShowPopup();
Console.WriteLine("Popups shown after never: " + GameObject.FindObjectsOfType<RateUsManager>().Length);

Screen.width = 480;
Screen.height = 800;
Screen.orientation = ScreenOrientation.Portrait;
Run(0.1f);
Console.WriteLine("Portrait: pause button at " + pauseButton.transform.localPosition);

var locations = PsdkLocationListnerService.Instance;
PSDKMgr.Instance.loadedLocations.Add(RenneVel.kSessionStartKey);
locations.onLocationLoadedEvent(RenneVel.kSessionStartKey);
Console.WriteLine("Interstitial shown: " + renneVel.IsInterstitialShown + ", volume " + AudioListener.volume);
locations.onClosedEvent(RenneVel.kSessionStartKey);
Console.WriteLine("Interstitial closed: volume " + AudioListener.volume + ", banner " + renneVel.IsBannerShown + ", HUD at " + hud.transform.position);

PSDKMgr.Instance.loadedLocations.Add(RenneVel.kMoreAppsKey);
renneVel.ShowAppShelf();
PsdkAppShelfListnerService.Instance.onPlaySoundEvent(new AudioClip { name = "shelf" });
Console.WriteLine("App shelf sound playing: " + renneVel.audio.isPlaying + ", banner " + renneVel.IsBannerShown);
PsdkAppShelfListnerService.Instance.onStartAnimationEndedEvent();
renneVel.CloseAppShelf();
locations.onClosedEvent(RenneVel.kMoreAppsKey);

PSDKMgr.Instance.rewardedAdReady = true;
renneVel.ShowRewardedVideo();
PsdkRewardedAdsListnerService.Instance.adWillShowEvent();
PsdkRewardedAdsListnerService.Instance.adDidClosedWithResultEvent(true);

Unibiller.onPurchaseFailed(new PurchasableItem { AvailableToPurchase = true, localizedPriceString = "$0.99", isoCurrencySymbol = "USD" });
RenneVel.LogEvent("Level_Complete", false, "Level", "1");
RenneVel.EndLogEvent("Level_Complete", "Level", "1");

TextFileHelper.WriteFile("level=2", "progress.txt", "saves");
Console.WriteLine("Read back: " + TextFileHelper.ReadFile("progress.txt", "saves"));

Run(2f);
Console.WriteLine("Explosion still in the scene: " + (bool)explosion);
