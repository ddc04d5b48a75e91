using UnityEngine;

/// <summary>
/// The scene's screen, named for analytics.
/// </summary>
public class ScreenController : MonoBehaviour
{
	public string lastSceneName;

	public static ScreenController GetScreenController()
	{
		return FindObjectOfType<ScreenController>();
	}
}
