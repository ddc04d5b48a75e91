/*
 * On Awake, starts the sibling animator's default clip at its own fps from a random start value,
 * so copies don't animate in step.
 */
using UnityEngine;

public class tk2dSpriteAnimatorPlayRandomStartingFrame : MonoBehaviour
{
	void Awake ()
	{
		tk2dSpriteAnimator animator = this.gameObject.GetComponent<tk2dSpriteAnimator>();
		
		animator.Play(animator.DefaultClip, Random.Range(0.0f, animator.DefaultClip.frames.Length*animator.DefaultClip.fps), animator.DefaultClip.fps);
	}
}
