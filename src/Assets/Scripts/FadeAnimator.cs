/*
 * Fades the tk2d sprite on this object to transparent: while alpha is above zero, Update starts
 * AlphaFade each frame, which with no sleep runs at once and lowers alpha by deltaTime/10,
 * reaching zero after about ten seconds.
 */
using UnityEngine;
using System.Collections;

public class FadeAnimator : MonoBehaviour {

	private float alpha = 1f;
	private float fadeSleep;
	private float fadeDuration = 1f;
	
	private tk2dSprite sprite;
	private Color color;
	
	void Start () {
		sprite = GetComponent<tk2dSprite>();
		color = sprite.color;
		Debug.Log("this.color -> " + this.color);
	}

	void Update () {
		if (alpha > 0f) {
			StartCoroutine(AlphaFade(0f, 10f, -1f));
		}
	}

	private IEnumerator AlphaFade(float sleep, float duration, float direction) {
		//Wait for a bit
		if (sleep > 0f) {
			yield return new WaitForSeconds(sleep);
		}
		
		alpha += Time.deltaTime / duration * direction;
		if (alpha < 0f) {
			alpha = 0f;
		}
		sprite.color = new Color(color.r, color.g, color.b, alpha);
	}
	
}
