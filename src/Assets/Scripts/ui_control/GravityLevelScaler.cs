/*
 * Pulses its object: DoScale records the current scale and grows it by 10% over 0.5 s, then
 * ScaleToNormal returns it to the recorded scale in 0.2 s.
 */
using UnityEngine;

public class GravityLevelScaler : MonoBehaviour {

	Vector3 normalScale = Vector3.zero;	
	
	public void DoScale() {
		normalScale = new Vector3(gameObject.transform.localScale.x, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
		iTween.ScaleTo(gameObject, iTween.Hash(
			"x", normalScale.x*1.1, "y", normalScale.y*1.1, "z", normalScale.z*1.1,
			"time", 0.5,
			"onComplete", "ScaleToNormal"));
	}
	
	void ScaleToNormal() {
		 iTween.ScaleTo(gameObject, iTween.Hash(
			"x", normalScale.x, "y", normalScale.y, "z", normalScale.z,
			"time", 0.2));
	}
}
