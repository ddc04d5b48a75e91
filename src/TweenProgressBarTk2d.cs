using UnityEngine;

/// <summary>
/// Tween the ProgressBar.
/// </summary>

[AddComponentMenu("NGUI/Tween/Tween Progress Bar Tk2d")]
public class TweenProgressBarTk2d : UITweener
{
    public float from = 0f;
    public float to = 0f;

    bool mCached = false;

    tk2dUIProgressBar progressBar;

	/// <summary>
	/// The tk2dUIProgressBar is looked up once, on first use of value; after that, later component
	/// changes are not picked up.
	/// </summary>
	void Cache ()
	{
		mCached = true;
        progressBar = GetComponent<tk2dUIProgressBar>();
	}

	[System.Obsolete("Use 'value' instead")]
	public float progress { get { return this.value; } set { this.value = value; } }

	/// <summary>
	/// Tween's current value.
	/// </summary>

	public float value { get { if (!mCached) Cache(); return progressBar.Value; } set { if (!mCached) Cache(); progressBar.Value = value; } }

	/// <summary>
	/// Tween the value.
	/// </summary>

	protected override void OnUpdate (float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

	/// <summary>
	/// Start the tweening operation.
	/// </summary>

	static public TweenProgressBarTk2d Begin (GameObject go, float duration, float progress)
	{
		TweenProgressBarTk2d comp = UITweener.Begin<TweenProgressBarTk2d>(go, duration);
		// The tween starts from the bar's current value rather than zero, so calling Begin
		// mid-animation continues smoothly.
		comp.from = comp.value;
		comp.to = progress;

		// A zero or negative duration jumps straight to the target value and disables the tweener
		// so it does not keep running.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}

    /// <summary>
    /// Set the 'from' to the current value.
    /// </summary>

    [ContextMenu("Set 'From' to current value")]
    public override void SetStartToCurrentValue() { from = value; }

    /// <summary>
    /// Set the 'to' to the current value.
    /// </summary>

    [ContextMenu("Set 'To' to current value")]
    public override void SetEndToCurrentValue() { to = value; }

    /// <summary>
    /// Assume the 'from' value.
    /// </summary>

    [ContextMenu("Assume value of 'From'")]
    void SetCurrentValueToStart() { value = from; }

    /// <summary>
    /// Assume the 'to' value.
    /// </summary>

    [ContextMenu("Assume value of 'To'")]
    void SetCurrentValueToEnd() { value = to; }
}
