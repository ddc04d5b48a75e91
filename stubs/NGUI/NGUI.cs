// Stand-in for the NGUI add-on: only the members that the scripts call, doing their work on the
// engine stand-in. Nothing is drawn.
using System;
using UnityEngine;

/// <summary>NGUI's event camera. The host sets hoveredObject when it sends OnHover.</summary>
public class UICamera : MonoBehaviour
{
	public static GameObject hoveredObject;

	public static bool IsHighlighted(GameObject go) { return hoveredObject == go; }
}

/// <summary>Moves its factor from 0 to 1 over duration, sampling each frame, then disables itself.</summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float tweenFactor;

	public static T Begin<T>(GameObject go, float duration) where T : UITweener, new()
	{
		T comp = go.GetComponent<T>() ?? go.AddComponent<T>();
		comp.duration = duration;
		comp.tweenFactor = 0f;
		comp.enabled = true;
		return comp;
	}

	void Update()
	{
		tweenFactor = Math.Min(1f, tweenFactor + Time.deltaTime / duration);
		Sample(tweenFactor, tweenFactor >= 1f);
		if (tweenFactor >= 1f)
			enabled = false;
	}

	public void Sample(float factor, bool isFinished) { OnUpdate(factor, isFinished); }

	protected abstract void OnUpdate(float factor, bool isFinished);

	public virtual void SetStartToCurrentValue() { }
	public virtual void SetEndToCurrentValue() { }
}
