using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves its object up by the banner's height while RenneVel shows a banner, and back when it hides.
/// </summary>
public class BannerHeightOffset : MonoBehaviour
{
	public static List<BannerHeightOffset> multitonList = new List<BannerHeightOffset>();

	public float bannerHeight = 1f;

	bool isMoved = false;

	void OnEnable()
	{
		multitonList.Add(this);
		UpdatePosition();
	}

	void OnDisable()
	{
		multitonList.Remove(this);
	}

	public void UpdatePosition()
	{
		bool isBannerShown = RenneVel.Instance != null && RenneVel.Instance.IsBannerShown;
		if (isMoved != isBannerShown)
		{
			transform.localPosition = transform.localPosition + Vector3.up * (isBannerShown ? bannerHeight : -bannerHeight);
			isMoved = isBannerShown;
		}
	}
}
