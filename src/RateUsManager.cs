/*
 * Runs a rate-us popup that is created from a Resources prefab. While the popup exists, every
 * UICamera in the scene is disabled, and they are turned back on when it is destroyed. A click is
 * found by hit-testing four box colliders at a fixed depth on press and again on release. A button
 * fires only when both land on the same collider. The never button toggles a flag, which is saved
 * to PlayerPrefs on close so that ShowPopup stops creating the prefab. The now button opens the
 * store page before closing, while Escape, later and close just close.
 */
using UnityEngine;

public class RateUsManager : MonoBehaviour {

	const string kRateUsURL_iOS = "https://itunes.apple.com/us/app/apple-store/id000000000?mt=8";
	const string kRateUsURL_Android = "https://play.google.com/store/apps/details?id=com.example.petpark";
	const string kRateUsPrefabPath = "RateUsPackage/RateUsPrefab";

	// Bring this value back to false and re-build the installation for testing
	const string kNeverRateUsAgain = "NeverRateUsAgain";
	/// <summary>
	/// Mouse points are given this z before the bounds tests, so it must lie within each collider's
	/// depth range.
	/// </summary>
	const float buttonDepth = -10f;

	[SerializeField]
	Camera rateUsCamera;

	[SerializeField]
	BoxCollider neverCollider;

	[SerializeField]
	BoxCollider laterCollider;

	[SerializeField]
	BoxCollider nowCollider;

	[SerializeField]
	BoxCollider closeCollider;

	/// <summary>
	/// Collider under the pointer when the button was pressed; null when the press missed every
	/// button.
	/// </summary>
	BoxCollider lastCollider;

	bool isNeverEnabled = false;

	void Awake() {
		RenneVel.LogEvent("Rate_Us_Popup_Opened", false, new string[] { "Opened", string.Empty });

		// Disable UI interaction by disabling all UICameras in the scene
		UICamera[] cameras = FindObjectsOfType<UICamera>();
		foreach (UICamera aCamera in cameras) {
			aCamera.enabled = false;
		}
	}

	void OnDestroy() {
		UICamera[] cameras = FindObjectsOfType<UICamera>();
		foreach (UICamera aCamera in cameras) {
			aCamera.enabled = true;
		}
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) 
		{ 
			Close();
		}
	}

	void OnMouseDown() {
		Vector3 mousePos = rateUsCamera.ScreenToWorldPoint(Input.mousePosition);
		mousePos = new Vector3(mousePos.x, mousePos.y, buttonDepth);
		if (neverCollider.bounds.Contains(mousePos)) {
			lastCollider = neverCollider;
		} else if (nowCollider.bounds.Contains(mousePos)) {
			lastCollider = nowCollider;
			// Hides the pressed button's renderer as press feedback; OnMouseUp turns it back on
			// whatever the outcome.
			nowCollider.renderer.enabled = false;
		} else if (laterCollider.bounds.Contains(mousePos)) {
			lastCollider = laterCollider;
			lastCollider.renderer.enabled = false;
		} else if (closeCollider.bounds.Contains(mousePos)) {
			lastCollider = closeCollider;
		} else {
			lastCollider = null;
		}
	}

	void OnMouseUp() {
		Vector3 mousePos = rateUsCamera.ScreenToWorldPoint(Input.mousePosition);
		mousePos = new Vector3(mousePos.x, mousePos.y, buttonDepth);

        if (neverCollider.bounds.Contains(mousePos) && lastCollider == neverCollider) {
            NeverClick();
		} else if (nowCollider.bounds.Contains(mousePos) && lastCollider == nowCollider) {
            NowClick();
		} else if (laterCollider.bounds.Contains(mousePos) && lastCollider == laterCollider) {
            LaterClick();
		} else if (closeCollider.bounds.Contains(mousePos) && lastCollider == closeCollider) {
            CloseClick();
		}

		laterCollider.renderer.enabled = true;
		nowCollider.renderer.enabled = true;
	}

    void NeverClick()
    {
		RenneVel.LogEvent("Rate_Us_Do_Not_Show_Again_Button_Click", false, new string[] { "Clicked", string.Empty });

		isNeverEnabled = !isNeverEnabled;
		neverCollider.renderer.enabled = isNeverEnabled;
    }

    void NowClick()
    {
		RenneVel.LogEvent("Rate_Us_Now_Button_Click", false, new string[] { "Clicked", string.Empty });

		Close(true);
    }

    void LaterClick()
    {
		RenneVel.LogEvent("Rate_Us_Later_Button_Click", false, new string[] { "Clicked", string.Empty });

		Close();
    }
    
    void CloseClick()
    {
		RenneVel.LogEvent("Rate_Us_Close_Button_Click", false, new string[] { "Clicked", string.Empty });

		Close();
    }

	/// <summary>
	/// Call to show UI popup before loading the next level.
	/// </summary>
	public static void ShowPopup() {
		// GetInt returns 0 when the key was never stored, so the popup keeps showing until Close
		// saves 1.
		if (PlayerPrefs.GetInt(kNeverRateUsAgain) == 0)
		{
			Instantiate(Resources.Load(kRateUsPrefabPath));
		}
    }

	/// <summary>
	/// Called internally. Closes the UI popup.
	/// </summary>
	/// <param name="shouldRate">Send the person to Rate Us</param>
	private void Close(bool shouldRate) {

		if (shouldRate) {
			Application.OpenURL(kRateUsURL_Android);
		}
		// The opt-out is written only on close, so pressing never twice leaves the flag off and
		// saves nothing.
		if (isNeverEnabled) {
			PlayerPrefs.SetInt(kNeverRateUsAgain, 1);
			PlayerPrefs.Save();
		}
		// Destroying the popup triggers OnDestroy, which turns back on the UICameras that Awake
		// disabled.
		Destroy(this.gameObject);
	}

	/// <summary>
	/// UGUI Button prefab hook-up into the popup
	/// </summary>
	public void Close() {
		Close (false);
    }
}
