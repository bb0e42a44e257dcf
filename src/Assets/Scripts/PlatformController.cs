/*
 * Sets up a moving platform with the porting scale, the default speed, a random height from a
 * third to five sixths of the screen, and a random direction.
 */
using UnityEngine;

public class PlatformController : MovingObjectController {

	private float platformScale;
	
    void Awake()
    {
		platformScale = PortingHelper.GetPlatformScale();
		if(platformScale != 1f) {
			transform.localScale = new Vector3(platformScale, platformScale, platformScale);
		}
		tk2dSprite[] sprites = GetComponentsInChildren<tk2dSprite>();
		tk2dSprite platformSprite = null;
		foreach ( tk2dSprite sprite in sprites) {
			platformSprite = sprite;
			break;
		}
		if(platformSprite != null) {
        	// Width is the x bounds of the first sprite found, doubled.
        	ObjectWidth = platformSprite.GetBounds().size.x * 2;
		}
        ObjectSpeed = GameContstants.DEFAULT_MOVING_OBJECT_SPEED;
        ObjectY = Random.Range(GScreen.height / 3, GScreen.height - GScreen.height / 6);
        // Random.Range(0, 10) gives 0 to 9, so only 6 to 9 set Left: four chances in ten.
        Left = Random.Range(0, 10) > 5;
    }
}
