/*
 * Moves a paddle sideways by device tilt in pad mode and bounces the ninja off it. The bounce
 * angle is worked out the same way as a tap, and the force goes through the ninja's force queue.
 * Ninja spawn and destroy events start and stop the movement and reset the paddle's position.
 */
using UnityEngine;

public class PaddleController : MonoBehaviour, INinjaListener {
	private tk2dSprite paddleSprite;
	private float paddleWidth;
	
	private bool movePaddle = false;
	protected IngameMusicStore ingameMusic;
	
	void Start() {
		ingameMusic = GameObject.Find("game_manager").GetComponent<IngameMusicStore>();

		ResetPosition ();

		paddleSprite = GetComponent<tk2dSprite> ();
		paddleWidth = paddleSprite.GetBounds().size.x;
	}

	public void ResetPosition() {
		// HD ports put the paddle higher, at y 280 instead of 200.
		if (PortingHelper.isHD ()) {
			transform.position = new Vector3 (GScreen.width / 2, 280, 130);
		} else {
			transform.position = new Vector3 (GScreen.width / 2, 200, 130);
		}
	}
	
	void Update() {
		if (!movePaddle) {
			return;
		}
		
		if (GameModeManager.GAME_MODE == GameModeManager.GameMode.PAD_MODE) {
			// Positive y acceleration moves the paddle left, and zero or negative moves it right.
			// The speed is a 600/480 proportional rate times the frame time.
			float amount = Input.acceleration.y;
			float conv = PortingHelper.X_Proportional(600.0f, 480.0f) * Time.deltaTime;
			if (amount > 0.0f) {
				amount = Mathf.Abs(amount);
				// Moves only while the paddle's centre lies within half its width of both screen
				// edges. After moving it is clamped back inside. The left clamp adds 1, so the
				// next frame's strict check still passes.
				if (transform.position.x > paddleWidth / 2 && transform.position.x <= GScreen.width - paddleWidth / 2) {
					transform.Translate(Vector3.left * amount * conv);
					if (transform.position.x <= paddleWidth/2) {
						transform.position = new Vector3(paddleWidth/2 + 1, transform.position.y, transform.position.z);
					} else if (transform.position.x > GScreen.width - paddleWidth/2) {
						transform.position = new Vector3(GScreen.width - paddleWidth/2, transform.position.y, transform.position.z);
					}
				}
			} else {
				amount = Mathf.Abs(amount);
				if (transform.position.x > paddleWidth / 2 && transform.position.x <= GScreen.width - paddleWidth / 2) {
					transform.Translate(Vector3.right * amount * conv);
					if (transform.position.x <= paddleWidth/2) {
						transform.position = new Vector3(paddleWidth/2 + 1, transform.position.y, transform.position.z);
					} else if (transform.position.x > GScreen.width - paddleWidth/2) {
						transform.position = new Vector3(GScreen.width - paddleWidth/2, transform.position.y, transform.position.z);
					}
				}
			}
		}
	}
	
	private void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.tag == GameContstants.NINJA_TAG_NAME) {
			NinjaManager ninja = collision.gameObject.GetComponent<NinjaManager>();
			Vector3 tp = collision.transform.position;
			// True when the ninja is right of the paddle's centre. That gives a negative angle,
			// which tilts the push toward +x, away from the centre. Example: an 80‑wide paddle hit
			// 20 right of centre gives half of MAX_ANGLE.
			bool tapOnLeft = tp.x >= transform.position.x;
			float dX = Mathf.Abs(tp.x - transform.position.x);
			if (ninja.Drunk && dX < 10.0f) {
				dX = Random.Range(paddleWidth/4, paddleWidth/2);
			}
			float angle = (ninja.Drunk ? GameContstants.MAX_DRUNK_ANGLE : GameContstants.MAX_ANGLE) * dX / (paddleWidth / 2);
			angle = tapOnLeft ? angle * -1 : angle;
			if (ninja.Drunk) {
				angle = angle * -1f;
			}
			
			Quaternion forceRotation = Quaternion.AngleAxis(angle, Vector3.forward);
			Vector3 forceDirection = forceRotation * Vector3.up;
			
			// A paddle bounce is 3/4 of a tap's push, or half of it when gravity is off.
			Vector3 appliedForce = forceDirection * (ninja.GravityOff ? GameContstants.FORCE_VALUE/2 : GameContstants.FORCE_VALUE * 3/4);
			ninja.QueueForce(appliedForce);

			MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.LANTERN), 1f);
		}
	}

	#region INinjaListener implementation
	public void NinjaHit () {

	}
	/// <summary>
	/// The paddle moves only while a ninja exists.
	/// </summary>
	public void NinjaSpawned() {
		movePaddle = true;
	}
	public void NinjaImpaled() {
	}
	public void NinjaDestroyed() {
		// When the ninja is gone, the paddle returns to its start position and stays still until
		// the next spawn.
		ResetPosition ();
		movePaddle = false;
	}
	#endregion
}
