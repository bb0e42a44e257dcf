/*
 * Maps layout positions and sizes to the current GScreen size. Most positions are written against
 * an 800x1280 reference and scaled by X_Proportional and Y_Proportional. Other branches pick
 * values by exact or ranged screen height. isHD and GetLevelId treat a height above 854 as HD, so
 * HD screens load scenes with an "_hd" suffix. Every result depends on GScreen holding the right
 * size at call time.
 */
using UnityEngine;

public class PortingHelper {
	private static float REF_WIDTH = 800;
	private static float REF_HEIGHT = 1280;
	public static float HD2NORMAL_SCALE_FACTOR = 0.67f; //RATIO 768/1152
	public static float HD2NORMAL_LOGO_SCALE_FACTOR = 0.8f; 
	
	/*
	 * GENERAL POSITION PROPORTIONAL HELPER
	*/
	
	public static float GetNinjaScale()
	{
		return 1.0f;
	}
	
	public static float GetArmorScale()
	{
		return 1.0f;
	}
	
	public static float GetArmorInBubbleScale()
	{
		return 1.0f;
	}
	
	public static float GetItemInBubbleScale()
	{
		return 1f;
	}
	
	public static float GetBurgerScale()
	{
		return 1.0f;
	}
	
	public static float GetPlatformScale()
	{
		return 1.0f;
	}
	
	public static float GetShurikenScale()
	{
		return 1.0f;
	}

	public static float GetLanternScale()
	{
		return 1.0f;
	}
	
	public static Vector3 GetRandomPosition(float z)
	{
		// X falls in the middle 80% of the width, and y runs from one third to nine tenths of the
		// height. For example, on 800x1280, x is in [80, 720] and y is in [426.7, 1152].
		float x = Random.Range(GScreen.width/10, GScreen.width * 9/10);
		float y = Random.Range(GScreen.height/3, GScreen.height - GScreen.height/10);
		return new Vector3(x, y, z);
	}
	
	public static Vector3 GetRandomPositionForLantern(float z)
	{
		float x = Random.Range(GScreen.width/10, GScreen.width * 9/10);
		// X uses the same band, but y stays in a strip one tenth of the height tall that starts at
		// one third of the height.
		float y = Random.Range(GScreen.height/3, GScreen.height/3 + GScreen.height/10);
		return new Vector3(x, y, z);
	}
	
	public static float GetFontScale()
	{
		return 1.0f;
	}
	
	public static float GetGravityLevelFontScale() 
	{
		return 1.0f;
	}
	
	public static float GetComboFontScale()
	{
		return 1.0f;
	}
	
	/// <summary>
	/// Each item type gets its own x along a row at 1240 of the 1280 reference height. Any other
	/// type returns Vector3.zero.
	/// </summary>
	public static Vector3 GetHudPosition(ItemInBubbleWithActionController.ItemType type)
	{
		Vector3 pos = Vector3.zero;
		if(type == ItemInBubbleWithActionController.ItemType.HEAVY)
		{
			pos = new Vector3(X_Proportional(325), Y_Proportional(1240), 0);
		}
		else if(type == ItemInBubbleWithActionController.ItemType.BEER)
		{
			pos = new Vector3(X_Proportional(405), Y_Proportional(1240), 0);
		}
		else if(type == ItemInBubbleWithActionController.ItemType.GRAVITY_OFF)
		{
			pos = new Vector3(X_Proportional(484), Y_Proportional(1240), 0);
		}
		else if(type == ItemInBubbleWithActionController.ItemType.LANTERN)
		{
			pos = new Vector3(X_Proportional(559), Y_Proportional(1240), 0);
		}
		return pos;
	}
	
	public static Vector2 GetDragonEyesRange()
	{
		// This default also covers screens that match no branch. Heights 800–854 give (20,16), the
		// two 1280-high sizes give (10,10), and a height of 1024 gives (20,23).
		Vector2 eyesRange = new Vector2(20, 16);
		
		if(GScreen.height >= 800 && GScreen.height <= 854) //960x800 800x854
		{
			eyesRange = new Vector2(20, 16);
		}
		else if(GScreen.height == 1280 && GScreen.width == 800)
		{
			eyesRange = new Vector2(10, 10);
		}
		else if(GScreen.height == 1280 && GScreen.width == 720)
		{
			eyesRange = new Vector2(10, 10);
		}
		else if(GScreen.height == 1024) //1280x1024 1024x768
		{
			eyesRange = new Vector2(20, 23);
		}
		
		return eyesRange;
	}
	
	public static Vector3 GetMenuButtonUpperRightPos()
	{
		return new Vector3(X_Proportional(750), Y_Proportional(1230), 0);
	}
	
	public static Vector3 GetAboutLanternPos()
	{
		return new Vector3(GScreen.width/2, GScreen.height/2, 0);
	}
	
	public static Vector3 GetPlayLanternPos()
	{
		return new Vector3(GScreen.width/4, Y_Proportional(780),  0);
	}
	
	public static Vector3 GetOptionLanternPos()
	{
		if(isHD())
			return new Vector3(X_Proportional(580), Y_Proportional(700), 0);
		// Non-HD positions use a 480x800 reference. On a 480x800 screen this gives x = 480*365/480
		// = 365 and y = 800*460/800 = 460.
		return new Vector3(X_Proportional(365, 480), Y_Proportional(460, 800), 0);
	}
	
	public static float Y_Proportional(float _height)
	{
		// Scales a y written for the 1280-high reference. For example, 640 on a 1024-high screen
		// gives 1024*640/1280 = 512.
		return (GScreen.height*_height/REF_HEIGHT);
	}
	
	public static float X_Proportional(float _width)
	{
		return (GScreen.width*_width/REF_WIDTH);
	}
	
	public static float Y_Proportional(float _height, float refHeight)
	{
		return (GScreen.height*_height/refHeight);
	}
	
	public static float X_Proportional(float _width, float refWidth)
	{
		return (GScreen.width*_width/refWidth);
	}

	public static Vector3 GetLeftArrowPos()
	{
		// Height is checked before width, so a screen taller than 1200 takes this branch whatever
		// its width. 476-836 evaluates to -360.
		if(GScreen.height > 1200) //(1280x768) (1176x720) 
			return new Vector3(X_Proportional(-320), Y_Proportional(1024 - 374), 0);
		else if(GScreen.width == 1024) //(1280x1024) 
		{
			return new Vector3(X_Proportional(476-836), Y_Proportional(1024 - 374), 0);
		}
		else
			return new Vector3(X_Proportional(-210, 480), Y_Proportional(400, 800), 0); //(960x540) (854x480) (800x480)
	}
	
	public static Vector3 GetRightArrowPos()
	{
		if(GScreen.height > 1200)
			return new Vector3(X_Proportional(320), Y_Proportional(1024 - 374), 0);
		else if(GScreen.width == 1024)
		{
			return new Vector3(X_Proportional(360), Y_Proportional(1024 - 374), 0);
		}
		else
			return new Vector3(X_Proportional(210, 480), Y_Proportional(400, 800), 0); //(960x540) (854x480) (800x480)
	}
	
	public static float GetTutorialY() 
	{
		float tutorialScreenY = 570;
		// Heights from 855 to 1023, and exactly 1200, match no branch and keep the default of 570.
		if(GScreen.height > 1200) //(1280x768) (1176x720) 
		{
			tutorialScreenY = 570;
		}
		else if(GScreen.height < 1200 && GScreen.height >= 1024)
		{
			tutorialScreenY = 490;
		}
		else if(GScreen.height <= 854) //(960x540) (854x480) (800x480)
		{
			tutorialScreenY = 330;
		}
		return tutorialScreenY;
	}
	
	public static Vector3 GetTutorialLanternPos()
	{
		Vector3 tutorialLanternPos;
		if(GScreen.height > 1200) //(1280x768) (1176x720)
		{
			// This branch uses a fixed y of 1150 rather than a proportional one.
			tutorialLanternPos = new Vector3(GScreen.width/2, 1150,  0);
		}
		else if(GScreen.height < 1200 && GScreen.height >= 1024)
		{
			tutorialLanternPos = new Vector3(GScreen.width/2, Y_Proportional(1150),  0);
		}
		else if(GScreen.height <= 854) //(960x540) (854x480) (800x480)
		{
			tutorialLanternPos = new Vector3(GScreen.width/2, Y_Proportional(680, 800),  0);
		}
		else
		{
			tutorialLanternPos = new Vector3(GScreen.width/2, Y_Proportional(680, 800),  0);
		}
		return tutorialLanternPos;
	}

	public static string GetLevelId(string levelName) {
		// For example, "main_menu" becomes "main_menu_hd" on a 1280-high screen.
		bool isHD = GScreen.height > 854;
		if(isHD) {
			levelName += "_hd";
		}
		return levelName;
	}
	
	public static bool isHD() {
		return GScreen.height > 854;
	}
}
