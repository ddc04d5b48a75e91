using UnityEngine;

/// <summary>
/// The rate-us popup asset, as the engine would load it from the game's prefab: built inactive, as an
/// asset is out of the scene, with its camera and its never, later, now and close buttons, 4 units
/// apart at the buttons' depth. The tests build it too.
/// </summary>
public static class RateUsPrefab
{
	public static void Build()
	{
		var popup = new GameObject("RateUsPrefab");
		popup.SetActive(false);
		var rateUs = popup.AddComponent<RateUsManager>();
		var camera = new GameObject("RateUsCamera");
		camera.transform.parent = popup.transform;
		Host.SetField(rateUs, "rateUsCamera", camera.AddComponent<Camera>());
		string[] buttons = { "never", "later", "now", "close" };
		for (int i = 0; i < buttons.Length; i++)
		{
			var button = new GameObject(buttons[i]);
			button.transform.parent = popup.transform;
			button.transform.position = new Vector3(-6f + 4f * i, 0f, -10f);
			button.AddComponent<Renderer>();
			Host.SetField(rateUs, buttons[i] + "Collider", button.AddComponent<BoxCollider>());
		}
		Resources.assets["RateUsPackage/RateUsPrefab"] = popup;
	}

	/// <summary>Where button i (never, later, now, close) is on an 800 x 480 screen.</summary>
	public static Vector3 ScreenPoint(int button)
	{
		return new Vector3(112f + 192f * button, 240f, 0f);
	}
}
