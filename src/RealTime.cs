using UnityEngine;

public class RealTime
{
	// PlayerPrefs keys of the game's totals.
	public const string totalSessionsKey = "TotalSessions";
	public const string totalRealTimeKey = "TotalRealTime";

	/// <summary>
	/// Seconds since the game started.
	/// </summary>
	public static float time
	{
		get { return Time.realtimeSinceStartup; }
	}
}
