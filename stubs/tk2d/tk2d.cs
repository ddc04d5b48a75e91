// Stand-in for the 2D Toolkit add-on: only the members that the scripts call, keeping the state
// that they set. Nothing is drawn.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	// The order is the one that tk2dCustomCameraAnchor's migration of old int anchors rests on.
	public enum Anchor { LowerLeft, LowerCenter, LowerRight, MiddleLeft, MiddleCenter, MiddleRight, UpperLeft, UpperCenter, UpperRight }

	public string spriteName { get; private set; }

	public void SetSprite(string name) { spriteName = name; }
}

public class tk2dCameraSettings
{
	public enum ProjectionType { Orthographic, Perspective }

	public ProjectionType projection;
}

public class tk2dCamera : MonoBehaviour
{
	public tk2dCameraSettings CameraSettings = new tk2dCameraSettings();

	/// <summary>The visible rectangle in the camera's own units, centred on the camera.</summary>
	public Rect ScreenExtents
	{
		get
		{
			var camera = GetComponent<Camera>();
			var height = camera.orthographicSize * 2f;
			var width = height * camera.pixelWidth / camera.pixelHeight;
			return new Rect(-width / 2f, -height / 2f, width, height);
		}
	}
}

public class tk2dUIProgressBar : MonoBehaviour
{
	public float Value;
}

public class tk2dSpriteAnimationClip
{
	public string[] frames;
	public float fps = 30f;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimationClip DefaultClip;
	public tk2dSpriteAnimationClip CurrentClip { get; private set; }
	public float ClipTime { get; private set; }
	public float ClipFps { get; private set; }

	public int CurrentFrame { get { return (int)(ClipTime * ClipFps) % CurrentClip.frames.Length; } }

	public void Play(tk2dSpriteAnimationClip clip, float clipStartTime, float overrideFps)
	{
		CurrentClip = clip;
		ClipTime = clipStartTime;
		ClipFps = overrideFps;
	}

	void Update()
	{
		if (CurrentClip != null)
			ClipTime += Time.deltaTime;
	}
}
