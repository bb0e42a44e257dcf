/*
 * Gives a bonus item a limited life: it pops in with a scale bounce and a vertical bob, then it
 * either vanishes when its time runs out or, on ninja contact, runs the subclass's DoItemAction
 * and is removed. The collided flag latches whichever of these two paths comes first, so the other
 * one never follows.
 */
using UnityEngine;

/** 
 * This script deals with coins and bonus boxes. 
 * All details are coded here.
 */ 
public abstract class AbstractBonusController : AbstractItemController {
	
	protected bool collided;
	
	float timeCounter = 0; // Counter for item's life.
	private float _timeToLive;
	
	public float TimeToLive {
		get {
			return _timeToLive;	
		}
		set {
			_timeToLive = value;
		}
	}
	
	protected void Awake() {
		// Instantiate runs Awake at once, so a TimeToLive assigned right after spawning replaces
		// this default before the first Update.
		TimeToLive = GameContstants.DEFAULT_ITEM_LIVE_TIME;
	}
	
	protected void Start () {
		collided = false;
		
		// Call super method.
		base.Start();
		
		AnimateAppear();
	}
	
	protected void Update() {
		// Countdown item's time to live.
		timeCounter += Time.deltaTime;
		
		if (TimeToLive < timeCounter && !collided) {
			collided = true;
			DestroyCollider();
			AnimateVanish();
		}
	}
	
	public override void AnimateAppear() {
		// Random.Range with int arguments excludes the upper bound, so the bob peaks 10 to 29
		// units above the spawn height.
		float tempY = transform.position.y + Random.Range(10, 30);
		
		// Scale increse(bounce).
		iTween.ScaleTo(gameObject, iTween.Hash("x", normalScale + (normalScale/2), "y", normalScale + (normalScale/2), "z", normalScale + (normalScale/2), "time", 0.3, "easetype", iTween.EaseType.easeInQuart, "onComplete", "AppearScale"));
		
		// Move up and down.
		iTween.MoveTo(gameObject, iTween.Hash("y",tempY,
											 "time",3,
											 "delay", 0.5,  
											 "looptype",iTween.LoopType.pingPong,
											 "easetype",iTween.EaseType.easeInOutQuad));
	}
	
	// Normalize scale.
	private void AppearScale() {
		iTween.ScaleTo(gameObject, iTween.Hash("x", normalScale, "y", normalScale, "z", normalScale, "time", 0.5, "easetype", iTween.EaseType.easeOutQuart));
	}
	
	/// <summary>
	/// Vanishing is a chain of iTween callbacks called by name: the item grows by 0.2 in 0.2 s,
	/// then VanishScale shrinks it to zero in 0.1 s, then DestroyItem unregisters and destroys it.
	/// </summary>
	public override void AnimateVanish() {
		// Scale increase.
		iTween.ScaleTo(gameObject, iTween.Hash("x", normalScale + 0.2, "y", normalScale + 0.2, "z" , normalScale + 0.2, "time", 0.2, "easetype", iTween.EaseType.easeInQuart, "onComplete", "VanishScale"));
	}
	
	// Scale decrease to zero.
	private void VanishScale() {
		iTween.ScaleTo(gameObject, iTween.Hash("x", 0, "y", 0, "z" , 0 , "time", 0.1, "easetype", iTween.EaseType.easeOutQuart, "onComplete", "DestroyItem"));
	}
	
	// To check collision.
	protected void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == GameContstants.NINJA_TAG_NAME && !collided) {
			collided = true;
			
			DestroyCollider();
			
			DoItemAction();
			
			DestroyItem();
		}
	}
	
	public abstract bool DoItemAction();
}
