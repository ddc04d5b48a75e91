using UnityEngine;

/// <summary>
/// Similar to UIButton, but swaps images instead of colors.
/// </summary>

[AddComponentMenu("NGUI/UI/Image Button tk2d")]
public class UIImageButtonTk2d : MonoBehaviour
{
	public tk2dBaseSprite target;
	public string normalSprite;
	public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;

    /// <summary>
    /// Whether the button is currently enabled.
    /// </summary>

    public bool isEnabled
    {
        get
        {
            // The collider carries the enabled state. Without a collider the button counts as
            // disabled, and setting isEnabled does nothing.
            Collider c = collider;
            return c && c.enabled;
        }
        set
        {
            Collider c = collider;
            if (!c) return;

            // The image is refreshed only when the state actually changes.
            if (c.enabled != value)
            {
                c.enabled = value;
                UpdateImage();
            }
        }
    }

	void OnEnable ()
	{
		// If no target is assigned, the first tk2dBaseSprite on this object or its children is
		// used.
		if (target == null) target = GetComponentInChildren<tk2dBaseSprite>();
		UpdateImage();
	}

    /// <summary>
    /// Update the tk2dSprite's texture based on current state.
    /// </summary>

    void UpdateImage()
    {
        if (target != null)
        {
            if (isEnabled)
            {
                // On re-enable or release, the hover image is shown if the pointer is still over
                // the button.
                target.SetSprite(UICamera.IsHighlighted(gameObject) ? hoverSprite : normalSprite);
            }
            else
            {
                target.SetSprite(disabledSprite);
            }
        }
    }
    
    /// <summary>
    /// Adjust the button's sprite on hover.
    /// </summary>

    void OnHover (bool isOver)
	{
        if (isEnabled && target != null)
            target.SetSprite(isOver ? hoverSprite : normalSprite);
	}

    /// <summary>
    /// Adjust the button's sprite based on the pressed / unpressed state.
    /// </summary>

    void OnPress (bool pressed)
    {
        if (pressed)
        {
            if (target != null) target.SetSprite(pressedSprite);
        }
        else
        {
            UpdateImage();
        }
    }
}
