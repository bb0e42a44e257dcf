/*
 * Holds the tunable spawn settings as public static floats. Each spawn value for coin tiers,
 * special items and deployables comes with a _DFLT copy that starts equal to it, and the coin
 * tiers also have a _MIN value below the default.
 */
using UnityEngine;

public class SpawnParams {
	// ORIGINAL VALUES
	
	// BRONZE
	public static float SPAWN_BRONZE_DFLT = 3;
	/// <summary>
	/// Coin tiers rise from bronze to diamond in both default (3, 5, 7, 15) and minimum (1, 2, 3,
	/// 8).
	/// </summary>
	public static float SPAWN_BRONZE_MIN = 1;
	/// <summary>
	/// None of these fields is readonly or const, so any code can change them, and the change lasts
	/// for the life of the process across scene loads; the _DFLT copies give a value to copy back.
	/// </summary>
	public static float SPAWN_BRONZE = 3;
	// SILVER
	public static float SPAWN_SILVER_DFLT = 5;
	public static float SPAWN_SILVER_MIN = 2;
	public static float SPAWN_SILVER = 5;
	// GOLD
	public static float SPAWN_GOLD_DFLT = 7;
	public static float SPAWN_GOLD_MIN = 3;
	public static float SPAWN_GOLD = 7;
	//DIAMOND
	public static float SPAWN_DIAMOND_DFLT = 15;
	public static float SPAWN_DIAMOND_MIN = 8;
	public static float SPAWN_DIAMOND = 15;
	public static float SPAWN_COIN_BLOOM_DFLT = 4;
	public static float SPAWN_COIN_BLOOM = 4;
	
	//MAGNET
	public static float SPAWN_MAGNET_DFLT = 70;
	public static float SPAWN_MAGNET = 70;
	public static float SPAWN_MAGNET_POINTS = 200; 
	/// <summary>
	/// MAGNET_LIVE_TIME, PURSE_LIVE_TIME, COIN_BLOOM_LIVE_TIME and SHURIKEN_LIVE_TIME have no _DFLT
	/// copy, unlike the spawn values.
	/// </summary>
	public static float MAGNET_LIVE_TIME = 5;
	
	//PURSE
	public static float SPAWN_PURSE_DFLT = 60;
	public static float SPAWN_PURSE = 60;
	public static float SPAWN_PURSE_POINTS = 1;
	public static float PURSE_LIVE_TIME = 5;
	
	// COIN BLOOM
	public static float COIN_BLOOM_LIVE_TIME = 12;
	
	//HEART
	public static float SPAWN_HEART_DFLT = 160;
	public static float SPAWN_HEART =  160;
	public static float SPAWN_HEART_POINTS = 500;
	
	//LANTERN
	public static float SPAWN_LANTERN_DFLT = 60;
	public static float SPAWN_LANTERN = 60;
	public static float SPAWN_LANTERN_POINTS = 1;
	
	// HEAVY
	public static float SPAWN_HEAVY_DFLT = 70;
	public static float SPAWN_HEAVY = 70;
	public static float SPAWN_HEAVY_POINTS = 500;
	
	//ARMOR
	public static float SPAWN_ARMOR_DFLT = 80;
	public static float SPAWN_ARMOR = 80;
	public static float SPAWN_ARMOR_POINTS = 100;
	
	//DEPLOYABLE BONUS
	public static float SPAWN_DEP_BONUS_DFLT = 30;
	public static float SPAWN_DEP_BONUS = 30;
	public static float SPAWN_DEP_BONUS_POINTS = 500;
	
	public static float SPAWN_DEP_OBST_DFLT = 30;
	public static float SPAWN_DEP_OBST = 30;
	public static float SPAWN_DEP_OBST_POINTS = 10;
	
	public static float SPAWN_PLAT_DFLT = 60;
	public static float SPAWN_PLAT = 60;
	public static float SPAWN_PLAT_POINTS = 100;
	
	//NINJA SHURIKEN
	public static float SHURIKEN_LIVE_TIME = 6;
}
