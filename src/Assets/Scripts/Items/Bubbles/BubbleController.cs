/*
 * Plays the bubble's pop animation once and destroys the bubble when it completes.
 */
using UnityEngine;

public class BubbleController : MonoBehaviour {

	tk2dAnimatedSprite animatedSprite;
	// Use this for initialization
	void Start () {
		animatedSprite = GetComponent<tk2dAnimatedSprite> ();
	}

	/// <summary>
	/// Needs Start to have run first, since the sprite is looked up there.
	/// </summary>
	public void PlayBubbleAnimation ()
	{
		animatedSprite.animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate(BubbleAnimationDone);

		animatedSprite.Play ();
	}

	void BubbleAnimationDone (tk2dAnimatedSprite sprite, int clipId)
	{
		if (gameObject != null) {
			Destroy (gameObject);
		}
	}
}
