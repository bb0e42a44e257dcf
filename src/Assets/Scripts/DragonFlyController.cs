using UnityEngine;

public class DragonFlyController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Flies the named path once over 60 seconds, turning to face its direction of travel.
		iTween.MoveTo (gameObject, iTween.Hash("path", iTweenPath.GetPath ("dragon_fly_path_1"), "time", 60, "easetype", iTween.EaseType.easeInOutSine, "orienttopath", true, "axis", "z"));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
