/*
 * Plays the attached tk2d animated sprite once at Start and destroys its whole game object when
 * the clip completes.
 */
using UnityEngine;

public class BaseAnimationController : MonoBehaviour {
	
	private tk2dAnimatedSprite animatedSprite;
	
	void Start () {
		animatedSprite = GetComponent<tk2dAnimatedSprite>();
		//Add a delegate for the end of animation
		animatedSprite.animationCompleteDelegate = this.AnimationCompleted;
		animatedSprite.Play();
	}
	
	void Update() {
	}
	
	void AnimationCompleted(tk2dAnimatedSprite sprite, int clipId) {
		Destroy (gameObject);
	}
	
}
