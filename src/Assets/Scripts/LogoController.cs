/*
 * Animates one splash logo. It starts at zero scale in the screen centre, grows past full size,
 * settles back to normal scale, then either slides off the right edge (id 0) or waits one second
 * (id 1). It then reports its id to the SplashManager on main_camera and destroys itself. The
 * steps are chained through iTween onComplete callbacks that name these methods as strings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LogoController : MonoBehaviour
{
	//SPRITE FIELDS
	tk2dSprite sprite;
	float width;
	
	int _logoId = 0;
	public int LogoId {
		set { this._logoId = value; }
		get { return this._logoId; }
	}
	
	float normalScale = 1.0f;
	
	SplashManager splashManager;
	
	void Start ()
	{
		splashManager = GameObject.Find("main_camera").GetComponent<SplashManager>();
		normalScale = 1.0f;
		sprite = GetComponent<tk2dSprite>();
		// Width is kept so the exit move can carry the whole sprite past the right edge.
		width = sprite.GetBounds().size.x;
		transform.localScale = new Vector3(0, 0, 0);
		transform.position = new Vector3(GScreen.width / 2, GScreen.height / 2, 0);
		float delay = 0;
		if(LogoId == 0)
		{
			delay = 1;
		}
		else if(LogoId == 1)
		{
			delay = 0;
		}
		// With normalScale 1.0 the overshoot target is 1.0 + 0.5 = 1.5. Logo 0 waits one second
		// before growing, and logo 1 grows at once.
		iTween.ScaleTo(gameObject, iTween.Hash("x", normalScale + normalScale / 2, "y", normalScale + normalScale / 2, "z", normalScale + normalScale / 2, "time", 0.3, "delay", delay, "easetype", iTween.EaseType.easeInQuart, "onComplete", "AppearScale"));
	}
	
	void AppearScale() {
		iTween.ScaleTo(gameObject, iTween.Hash("x", normalScale, "y", normalScale, "z", normalScale, "time", 0.5, "easetype", iTween.EaseType.easeOutQuart, "onComplete", "LogoOnCenter"));
	}
	
	void LogoOnCenter()
	{
		if(LogoId == 0)
		{
			// The logo waits one second and then takes one second to move to x = screen width +
			// sprite width, which puts it fully off screen.
			iTween.MoveTo(gameObject, iTween.Hash("x", GScreen.width + width, "y", GScreen.height / 2, "z", 0, "delay", 1, "time", 1, "onComplete", "LogoShown"));
		}
		else if(LogoId == 1)
		{
			StartCoroutine(WaitLogo());
		}
	}
	
	IEnumerator WaitLogo() {
        yield return new WaitForSeconds(1f);
		splashManager.LogoShown(LogoId);
		Destroy(gameObject);
    }
	
	void LogoShown() 
	{
		splashManager.LogoShown(LogoId);
		Destroy(gameObject);
	}
}
