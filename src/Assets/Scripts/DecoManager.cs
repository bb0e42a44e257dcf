/*
 * Spawns drifting background decorations per level: volcano gets a cloud and a floe, village only
 * a cloud, other levels none. Each spawn gives its DecoMovingObjectController the sprite width, a
 * random direction, a height band and a speed, and DecoMoved re-rolls direction, speed and height
 * for that type before calling PreSetPosition.
 */
using System;
using UnityEngine;

public class DecoManager : MonoBehaviour {
	
	public enum MovingDecoType {
		FLOE, CLOUD
	}
	
	public GameObject floePrefab;
	private GameObject floe;
	
	public GameObject cloudPrefab;
	private GameObject cloud;
	
	void Start () {
		if (GameManager.isVolcano()) {
			
			CreateCloud();
			CreateFloe();
			
		} else if (GameManager.isVillage()) {
			
			CreateCloud();
			
		}
	}
	
	private void CreateCloud() {
		cloud = (GameObject)Instantiate(cloudPrefab);
		DecoMovingObjectController controller = cloud.GetComponent<DecoMovingObjectController>();
		controller.ObjectWidth = cloud.GetComponent<tk2dBaseSprite>().GetBounds ().size.x;
		// Random.Range with ints returns 0 to 9, so Left is true for 6 to 9, four times in ten.
		controller.Left = UnityEngine.Random.Range(0, 10) > 5;
		controller.ObjectY = UnityEngine.Random.Range(GScreen.height * 2f / 3f,
				GScreen.height - GScreen.height / 10f);
		// With the default speed of 50 a cloud moves at 37.5 to 62.5; a floe gets half the base,
		// so 12.5 to 37.5.
		controller.ObjectSpeed = GameContstants.DEFAULT_MOVING_OBJECT_SPEED + 
			UnityEngine.Random.Range(-(GameContstants.DEFAULT_MOVING_OBJECT_SPEED / 4), 
			GameContstants.DEFAULT_MOVING_OBJECT_SPEED / 4);
		controller.Type = MovingDecoType.CLOUD;
	}
	
	private void CreateFloe() {
		floe = (GameObject)Instantiate(floePrefab);
		DecoMovingObjectController controller = floe.GetComponent<DecoMovingObjectController>();
		controller.ObjectWidth = floe.GetComponent<tk2dBaseSprite>().GetBounds ().size.x;
		controller.Left = UnityEngine.Random.Range(0, 10) > 5;
		// The floe stays between 17.5% and 22.5% of screen height, the cloud between two thirds
		// and nine tenths.
		controller.ObjectY = UnityEngine.Random.Range(GScreen.height * 140f / 800f,
				GScreen.height * 180f / 800f);
		controller.ObjectSpeed = GameContstants.DEFAULT_MOVING_OBJECT_SPEED / 2 + 
			UnityEngine.Random.Range(-(GameContstants.DEFAULT_MOVING_OBJECT_SPEED / 4), 
			GameContstants.DEFAULT_MOVING_OBJECT_SPEED / 4);
		controller.Type = MovingDecoType.FLOE;
	}
	
	/// <summary>
	/// ObjectWidth keeps the value set at creation; only direction, speed and height change here.
	/// </summary>
	public void DecoMoved(DecoMovingObjectController controller, MovingDecoType type) {
		controller.Left = UnityEngine.Random.Range(0, 10) > 5;
		if (type == MovingDecoType.CLOUD) {
			controller.ObjectSpeed = GameContstants.DEFAULT_MOVING_OBJECT_SPEED + 
			UnityEngine.Random.Range(-(GameContstants.DEFAULT_MOVING_OBJECT_SPEED / 4), 
			GameContstants.DEFAULT_MOVING_OBJECT_SPEED / 4);
			controller.ObjectY = UnityEngine.Random.Range(GScreen.height * 2f / 3f,
				GScreen.height - GScreen.height / 10f);
		} else if (type == MovingDecoType.FLOE) {
			controller.ObjectSpeed = GameContstants.DEFAULT_MOVING_OBJECT_SPEED / 2 + 
			UnityEngine.Random.Range(-(GameContstants.DEFAULT_MOVING_OBJECT_SPEED / 4), 
			GameContstants.DEFAULT_MOVING_OBJECT_SPEED / 4);
			controller.ObjectY = UnityEngine.Random.Range(GScreen.height * 140f / 800f,
					GScreen.height * 180f / 800f);
		}
		
		controller.PreSetPosition();
	}
}
