/// <summary>
/// Holds shared tuning values as mutable static fields: tags, item and power-up durations,
/// per-level force and gravity for village, forest and volcano, unlock point thresholds and the
/// starting life count. SetUpGravityAndForce raises the per-level start force, initial gravity and
/// force increment for screens taller than 1200, so it must run before those fields are read. On
/// such a screen village goes from 150000 force and -400 gravity to 200000 and -460, and the
/// increment from 100 to 150. Each call on a tall screen adds the offsets again, as nothing records
/// that they were applied.
/// </summary>
public class GameContstants {
	
	public GameContstants() {}

	public static string NINJA_TAG_NAME = "ninja";
	public static string SHURIKEN_TAG_NAME = "shuriken";
	public static string SPIKES_TAG_NAME = "spikes";
	
	public static float DEFAULT_ITEM_LIVE_TIME = 10f;
	public static float MAX_ANGLE = 25f;
	public static float MAX_DRUNK_ANGLE = 50f;
	
	public static float GRAVITY_OFF_TIME = 5f;
	public static float HEAVY_WEIGHT_TIME = 5f;
	public static float AIR_TUNNEL_TIME = 10f;
	public static float DRUNK_TIME_NO_BLINK_TIME = 4f;
	
	public static float COIN_BLOOM_APPEAR_INTERVAL = 0.01f;
	
	public static float DEFAULT_MOVING_OBJECT_SPEED = 50.0f;
	
	public static float SHURIKEN_ENTER_TIME = 5f;
	public static float SHURIKEN_LEAVE_TIME = 2f;
	
	
	public static float INIT_FORCE_VALUE = 100000f;
	public static float MAX_FORCE_VALUE = 700000f;
	
	public static float FORCE_VALUE = (150000f);
	
	public static float FORCE_VALUE_ON_START_VILLAGE = (150000f);
	public static float FORCE_VALUE_ON_START_FOREST = (160000f);
	public static float FORCE_VALUE_ON_START_VOLCANO = (165000f);
	
	public static float INITIAL_GRAVITY_VALUE_VILLAGE = -400f;
	public static float INITIAL_GRAVITY_VALUE_FOREST = -500f;
	public static float INITIAL_GRAVITY_VALUE_VOLCANO = -550f;
	
	public static float FORCE_INCREMENT_VALUE = 100f;
	public static float GRAVITY_INCREMENT_VALUE = 1f;
	public static float GRAVITY_NEXT_THRESHOLD = 50f;
	
	public static float NINJA_PUFF_STAR_COUNT = 8;
	public static float NINJA_PUFF_STAR_KILLED_COUNT = 20;
	
	public static float NINJA_MASS = 3f;
	public static float NINJA_HEAVY_MASS = 6f;
	public static float NINJA_GET_NORMAL_TIME = 10.0f;
	
	public static float BUBBLE_ANIM_DELAY_TIME = 0.2f;
	
	public static float DEFAULT_FIXED_TIMESTAMP = 0.02f;
	
	public static float FORREST_UNLOCKED_POINTS = 5000;
	public static float VOLCANO_UNLOCKED_POINTS = 10000;
	
	public static int INIT_LIFE_COUNT = 3;

	public static string ANDROID_RATE_APP_LINK = "market://details?id=com.example.game";
	
	public static void SetUpGravityAndForce() {
		//high resolution screens
		if (GScreen.height > 1200) {
			FORCE_VALUE_ON_START_VILLAGE += 50000;
			FORCE_VALUE_ON_START_FOREST += 50000;
			FORCE_VALUE_ON_START_VOLCANO += 50000;
			
			INITIAL_GRAVITY_VALUE_VILLAGE -= 60f;
			INITIAL_GRAVITY_VALUE_FOREST -= 60f;
			INITIAL_GRAVITY_VALUE_VOLCANO -= 60f;
			
			FORCE_INCREMENT_VALUE += 50;
		}	
	}
	
}
