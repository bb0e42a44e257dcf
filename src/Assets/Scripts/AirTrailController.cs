/*
 * Slides one air-tunnel trail across the screen for one second, then reports it to the tunnel
 * tagged air_tunnel and destroys itself.
 */
using UnityEngine;

public class AirTrailController : MonoBehaviour {

	bool _left;
	public bool Left{ get { return _left; } set{ _left = value; } }

	tk2dSprite sprite;
	AirTunnelController tunnelController;

	// Use this for initialization
	void Start () {
		sprite = GetComponent<tk2dSprite> ();
		tunnelController = GameObject.FindGameObjectWithTag ("air_tunnel").GetComponent<AirTunnelController> ();
		
		// Left must be set before Start runs; iTween calls RemoveTrail by name when the move ends.
		if (Left) {
			iTween.MoveTo (gameObject, iTween.Hash("x", 1000, "time", 1, "onComplete", "RemoveTrail"));
		} else {
			iTween.MoveTo (gameObject, iTween.Hash("x", -GScreen.width, "time", 1, "onComplete", "RemoveTrail"));
		}
	}

	void RemoveTrail()
	{
		tunnelController.RemoveTrail (gameObject);

		Destroy (gameObject);
	}
}
