// Stand-in for the PSDK ad, analytics and attribution SDK: a plain stand-in, not a rebuild. It shows
// and sells nothing: it prints what it is asked to do, and the host tells it what an ad network would
// (which locations have an ad loaded, whether a rewarded video is ready) and raises its listeners'
// events. PSDKMgr answers for every service once Setup has run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace TabTale.Plugins.PSDK
{
	public class PsdkSingleton<T> where T : new()
	{
		static T instance;

		public static T Instance { get { return instance == null ? (instance = new T()) : instance; } }

		/// <summary>For the host: the next Instance is a new one.</summary>
		public static void Reset() { instance = default(T); }
	}

	public enum LocationMgrStatus { SUCCESS, NOT_LOADED }

	public enum AppLifeCycleResumeState { Resume, NewSession }

	public interface IPsdkAppsFlyer
	{
		void ReportPurchase(string price, string currency);
	}

	public interface IPsdkGameLevelData
	{
		IDictionary<string, object> GetData(string name);
	}

	public class PSDKMgr : PsdkSingleton<PSDKMgr>, IPsdkAppsFlyer, IPsdkGameLevelData
	{
		bool isSetUp;
		bool bannerActive;

		/// <summary>Set by the host, as the ad network would.</summary>
		public HashSet<string> loadedLocations = new HashSet<string>();
		public bool rewardedAdReady;

		/// <summary>Where the game's data files are read from; the host may set it.</summary>
		public string gameDataFolder = AppContext.BaseDirectory;

		public Action<AppLifeCycleResumeState> onResumeEvent;

		/// <summary>The first call makes the services available and raises onPsdkReady.</summary>
		public bool Setup(string configJson, string language)
		{
			if (!isSetUp)
			{
				isSetUp = true;
				Debug.Log("PSDK: set up");
				if (PsdkStartupListnerService.Instance.onPsdkReady != null)
					PsdkStartupListnerService.Instance.onPsdkReady();
			}
			return true;
		}

		PSDKMgr Service { get { return isSetUp ? this : null; } }

		public PSDKMgr GetAnalyticsService(bool initialize) { return Service; }
		public IPsdkAppsFlyer GetAppsFlyerService() { return Service; }
		public IPsdkGameLevelData GetGameLevelDataService() { return Service; }
		public PSDKMgr GetAppLifecycleManager() { return Service; }
		public PSDKMgr GetLocationManagerService() { return Service; }
		public PSDKMgr GetAppShelf() { return Service; }
		public PSDKMgr GetBannersService() { return Service; }
		public PSDKMgr GetRewardedAdsService() { return Service; }

		public void AppIsReady() { Debug.Log("PSDK: app is ready"); }

		// Analytics
		public void LogEvent(string eventName, IDictionary<string, string> eventParams, bool isTimed)
		{
			Debug.Log("PSDK: event " + eventName + Pairs(eventParams) + (isTimed ? " (timed)" : ""));
		}

		public void EndLogEvent(string eventName, IDictionary<string, string> eventParams)
		{
			Debug.Log("PSDK: end event " + eventName + Pairs(eventParams));
		}

		static string Pairs(IDictionary<string, string> pairs) { return " {" + string.Join(", ", pairs.Select(p => p.Key + "=" + p.Value)) + "}"; }

		// AppsFlyer
		public void ReportPurchase(string price, string currency) { Debug.Log("PSDK: AppsFlyer purchase " + price + " " + currency); }

		// Game level data: the top-level pairs of <name>.json, or null when there is none.
		public IDictionary<string, object> GetData(string name)
		{
			var path = Path.Combine(gameDataFolder, name + ".json");
			return File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, object>>(File.ReadAllText(path)) : null;
		}

		// App life cycle
		public void SetConfigParams(int sessionTimeout, int newSessionTimeout) { Debug.Log("PSDK: life cycle " + sessionTimeout + ", " + newSessionTimeout); }

		// Location manager and app shelf: only a loaded location is shown.
		public LocationMgrStatus Show(string location)
		{
			if (!loadedLocations.Contains(location))
				return LocationMgrStatus.NOT_LOADED;
			Debug.Log("PSDK: shows " + location);
			if (PsdkLocationListnerService.Instance.onShownEvent != null)
				PsdkLocationListnerService.Instance.onShownEvent(location);
			return LocationMgrStatus.SUCCESS;
		}

		public bool IsLocationReady(string location) { return loadedLocations.Contains(location); }

		public void Close() { Debug.Log("PSDK: app shelf closed"); }

		// Banners
		public bool Show()
		{
			Debug.Log("PSDK: banner shown");
			return bannerActive = true;
		}

		public bool IsActive() { return bannerActive; }

		public void Hide()
		{
			Debug.Log("PSDK: banner hidden");
			bannerActive = false;
		}

		// Rewarded ads
		public bool IsAdReady() { return rewardedAdReady; }

		public void ShowAd() { Debug.Log("PSDK: shows a rewarded video"); }
	}

	// The listeners' events, raised by the host as the SDK would.
	public class PsdkStartupListnerService : PsdkSingleton<PsdkStartupListnerService>
	{
		public Action onPsdkReady;
	}

	public class PsdkAppShelfListnerService : PsdkSingleton<PsdkAppShelfListnerService>
	{
		public Action<AudioClip> onPlaySoundEvent;
		public Action onStartAnimationEndedEvent;
	}

	public class PsdkLocationListnerService : PsdkSingleton<PsdkLocationListnerService>
	{
		public Action<string> onShownEvent, onClosedEvent, onLocationLoadedEvent;
		public Action onConfigurationLoadedEvent;
		public Action<string, string> onLocationFailedEvent;
	}

	public class PsdkRewardedAdsListnerService : PsdkSingleton<PsdkRewardedAdsListnerService>
	{
		public Action adWillShowEvent, adIsNotReadyEvent, adIsReadyEvent;
		public Action<bool> adDidClosedWithResultEvent;
	}

	public class PsdkBannersListnerService : PsdkSingleton<PsdkBannersListnerService>
	{
		public Action onBannerShownEvent, onBannerFailedEvent, onBannerConfigurationUpdateEvent;
	}
}
