// Stand-in for the Unity engine's static services (time, screen, input, saved preferences, resources,
// logging, the application) and its attributes, plus Host: the host's side of the engine, which holds
// the scene and runs its frames.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		/// <summary>
		/// One frame: Start once before a behaviour's first Update, then Update, the coroutines and
		/// LateUpdate, over the active, enabled behaviours.
		/// </summary>
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.frameCount++;
			foreach (var behaviour in Live())
				if (!behaviour.started)
				{
					behaviour.started = true;
					behaviour.Send("Start");
				}
			foreach (var behaviour in Live())
				behaviour.Send("Update");
			foreach (var coroutine in coroutines.ToArray())
				if (!coroutine.done)
					coroutine.done = !coroutine.Step();
			coroutines.RemoveAll(c => c.done);
			foreach (var behaviour in Live())
				behaviour.Send("LateUpdate");
			keysDown.Clear();
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled && b.gameObject.activeInHierarchy);
		}

		/// <summary>Input.GetKeyDown(key) is true during the next frame.</summary>
		public static void PressKey(KeyCode key) { keysDown.Add(key); }

		/// <summary>Sets a serialized field, public or private, as the engine does when it loads a scene.</summary>
		public static void SetField(object target, string field, object value)
		{
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
		}

		/// <summary>Destroys every object and starts time again: an empty scene.</summary>
		public static void Clear()
		{
			foreach (var gameObject in objects.ToArray())
				gameObject.Destroy();
			coroutines.Clear();
			keysDown.Clear();
			Resources.assets.Clear();
			Time.time = Time.deltaTime = 0f;
			Time.frameCount = 0;
		}
	}

	public static class Time
	{
		static readonly Stopwatch clock = Stopwatch.StartNew();

		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
	}

	/// <summary>The host sets the screen's size and orientation.</summary>
	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
	}

	public static class Input
	{
		/// <summary>Set by the host.</summary>
		public static Vector3 mousePosition;

		public static bool GetKeyDown(KeyCode key) { return Host.keysDown.Contains(key); }
	}

	/// <summary>Kept in a file under persistentDataPath, read back on the next run.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Prefs
		{
			get
			{
				if (prefs == null)
					prefs = File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				return prefs;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string value;
			return Prefs.TryGetValue(key, out value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			string value;
			return Prefs.TryGetValue(key, out value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetInt(string key, int value) { Prefs[key] = value.ToString(CultureInfo.InvariantCulture); }

		public static void Save() { File.WriteAllLines(FilePath, Prefs.Select(p => p.Key + "\t" + p.Value)); }

		public static void DeleteAll()
		{
			prefs = new Dictionary<string, string>();
			File.Delete(FilePath);
		}
	}

	public static class Resources
	{
		/// <summary>No asset files exist here: the host puts each asset under its path.</summary>
		public static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			Object asset;
			assets.TryGetValue(path, out asset);
			return asset;
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }

		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
	}

	public static class Application
	{
		static string dataPath = Path.Combine(Path.GetTempPath(), "UnityEngineStandIn");

		/// <summary>The host may choose it before first use.</summary>
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(dataPath); return dataPath; }
			set { dataPath = value; }
		}

		public static bool isPlaying { get { return true; } }

		public static string lastOpenedURL { get; private set; }

		public static void OpenURL(string url)
		{
			lastOpenedURL = url;
			Console.WriteLine("Application.OpenURL: " + url);
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }
	public class ExecuteInEditMode : Attribute { }
	public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
}
