/*
 * Turns each frame's new touches into screen-space TouchObjects and raycasts them through the main
 * camera. A tap that hits the ninja goes to its NinjaManager in touch mode and to the
 * GameManager's gravity update. A tap whose ray hits nothing goes to each registered
 * ITouchListener, and Start registers only the ItemSpawnManager. The Android back key pauses the
 * game.
 */
using UnityEngine;
using System.Collections.Generic;

public class TouchController : MonoBehaviour {
	
	private Camera mainCamera;
	
	private GameManager gameManager;
	private ItemSpawnManager spawnManager;
	private LinkedList<ITouchListener> touchListeners;
	
	public struct TouchObject {
		public Vector3 position;
		public TouchPhase phase;
		public Touch touch;
	}
	
	void Start() {
		mainCamera = GameObject.Find("main_camera").GetComponent<Camera>();
		
		gameManager = GetComponent<GameManager>();
		spawnManager = GetComponent<ItemSpawnManager>();
		
		// Register Listeners for touches.
		touchListeners = new LinkedList<ITouchListener>();
		touchListeners.AddLast(spawnManager);
	}
	
	// Update is called once per frame
	void Update () {
            TouchControl();
	}
	
	private void TouchControl() {
        Touch[] touches = Input.touches;
        foreach (Touch t in touches)
        {
            // Only the Began phase is forwarded, so one finger produces one tap however long it
            // stays down.
            if (t.phase == TouchPhase.Began)
            {
                TouchObject tObj = new TouchObject();
                tObj.touch = t;
                tObj.position = t.position;
                tObj.phase = t.phase;

                Touched(tObj);
            }
            
        }
        
        // Back key
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            gameManager.PauseGame();
        }
	}
	
	private void MouseControl() {
		if (Input.GetButtonDown("Fire1")) {
			TouchObject obj = new TouchObject();
			obj.position = Input.mousePosition;
			obj.phase = TouchPhase.Began;
			
			Touched(obj);
		}
		if (Input.GetButtonUp("Fire1")) {
			TouchObject obj = new TouchObject();
			obj.position = Input.mousePosition;
			obj.phase = TouchPhase.Ended;
			
			Touched(obj);
		}
	}
	
	private void Touched(TouchObject touch) {
		RaycastHit hit = new RaycastHit();
		
		Ray ray = mainCamera.ScreenPointToRay(touch.position);
		
		if (Physics.Raycast(ray, out hit)) {
			GameObject sp = hit.transform.gameObject;
			
			// Check if hitted object is ninja.
			if (sp.tag == GameContstants.NINJA_TAG_NAME && touch.phase == TouchPhase.Began) {
				// Get ninja's script and invoke Tap method
				if (GameModeManager.GAME_MODE == GameModeManager.GameMode.TOUCH_MODE) {
					// UpdateGravityAndForce below runs for a ninja hit in every game mode; only
					// the tap itself depends on TOUCH_MODE.
					sp.GetComponent<NinjaManager>().Tapped(touch.position);
				}
				
				// alter gravity and acceleration
				gameManager.UpdateGravityAndForce();
			}
		}
		else {
			// target is not ninja, call touch listeners.
			foreach (ITouchListener itl in touchListeners) {
				// Listeners see a touch only when the ray hits no collider at all; a hit on any
				// object that is not the ninja is dropped.
				itl.Touched(touch);
			}
		}
	}
}
