/*
 * Polls Screen.orientation every frame and raises the static orientationChanged event with the new
 * value whenever it differs from the one stored in Awake or at the last change.
 */
using System;
using UnityEngine;

/// <summary>
/// Tells its listeners when the screen turns.
/// </summary>
public class OrientationManager : MonoBehaviour
{
	public static event Action<ScreenOrientation> orientationChanged;

	ScreenOrientation lastOrientation;

	public static ScreenOrientation GetOrientation()
	{
		return Screen.orientation;
	}

	void Awake()
	{
		lastOrientation = GetOrientation();
	}

	void Update()
	{
		if (lastOrientation != GetOrientation())
		{
			lastOrientation = GetOrientation();
			if (orientationChanged != null)
				orientationChanged(lastOrientation);
		}
	}
}
