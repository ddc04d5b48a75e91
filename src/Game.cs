using UnityEngine;

public class Game
{
	// Set to 1 once ads are removed.
	public const string kAdsDisabledKey = "AdsDisabled";

	public static bool AreAdsDisabled()
	{
		return PlayerPrefs.GetInt(kAdsDisabledKey) == 1;
	}
}
