/*
 * Coin pickup: when collected it shows flying points, adds its value to the HUD and records a
 * combo hit; it can also be pulled toward the ninja.
 */
using UnityEngine;

public class CoinController : AbstractBonusController, IAttract {
	
	public GameObject flyingPointsPrefab;

	HudManager hudManager;
	ComboManager comboManager;

	int _coinPoints;
	public int CoinPoints {
		get { return _coinPoints; }
		set { _coinPoints = value; }
	}
	
	void Awake ()
	{
		base.Awake ();

		hudManager = GameObject.Find ("game_hud").GetComponent<HudManager> ();
		comboManager = GameObject.Find ("game_manager").GetComponent<ComboManager> ();

		normalScale = PortingHelper.GetItemInBubbleScale();
		if (normalScale != 1) {
			transform.localScale = new Vector3(normalScale, normalScale, normalScale);
		}
	}

	public override bool DoItemAction ()
	{
		var flyingPoints = Instantiate (flyingPointsPrefab, transform.position, Quaternion.identity) as GameObject;
		// Toggling the new object off and on makes its OnEnable run again after Points is set.
		flyingPoints.SetActive (false);
		flyingPoints.GetComponent<FlyingPointsController> ().Points = CoinPoints;
		flyingPoints.SetActive (true);
		hudManager.PointsToAppend += CoinPoints;
		
		comboManager.AddComboItem (Time.time);

		return true;
	}

	public void Attract (Vector3 ninjaPosition)
	{
		// Coins already collected are not pulled; the pull tween lasts 0.3 seconds and ignores
		// time scale.
		if (collided)
			return;

		iTween.MoveTo (gameObject, iTween.Hash ("x", ninjaPosition.x, "y", ninjaPosition.y, "z", ninjaPosition.z, "time", 0.3, "ignoretimescale", true, "easetype", iTween.EaseType.easeOutQuint));
	}
}
