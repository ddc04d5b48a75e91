using UnityEngine;

public class TutorialManager
{
	// Set to 1 once the player finishes the tutorial.
	public const string kFinishedTutorialKey = "FinishedTutorial";

	public static bool HasFinishedTutorial()
	{
		return PlayerPrefs.GetInt(kFinishedTutorialKey) == 1;
	}
}
