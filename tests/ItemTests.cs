/*
 * Each test boots a level afresh through Play, pins the ninja with Game.Hold, and places items
 * through the real spawner with Spawn or Catch. It then advances time with "wait" commands or
 * single Engine.Frame calls and checks positions, HUD text, printed sounds, spawner statics and
 * prefs. Spawned learns which kind a spawn produced by comparing clone counts before and after one
 * frame. The static spawner and ninja fields are set by Play, so Play must run first in each test.
 * Game.Boot resets every game static and reseeds Random with 7, which keeps the spawn orders
 * asserted below repeatable.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// jobs 12-14: items and obstacles, placed where ItemSpawnManager would spawn them; deco; paddle mode
public class ItemTests
{
	/// <summary>
	/// Shared by all tests and reassigned on each Play, so until Play runs they still hold the
	/// previous test's objects.
	/// </summary>
	static ItemSpawnManager spawner;
	static NinjaManager ninja;

	/// <summary>
	/// Waits up to Game.Until's default 20 seconds for an object tagged ninja, then runs one more
	/// 0.02-second wait before reading the spawner from game_manager.
	/// </summary>
	static void Play(string level, GameModeManager.GameMode mode = GameModeManager.GameMode.TOUCH_MODE)
	{
		Game.Boot(level, mode);
		Assert.True(Game.Until(() => Game.Ninja() != null));
		Game.Run("wait 0.02");
		spawner = Game.Get<ItemSpawnManager>("game_manager");
		ninja = Game.Ninja().GetComponent<NinjaManager>();
	}

	/// <summary>
	/// Instantiated copies are named prefab name plus "(Clone)", so Count("beer") counts only
	/// beer(Clone) objects and never the scene's own objects.
	/// </summary>
	static int Count(string name)
	{
		return GameObject.FindObjectsOfType(typeof(GameObject)).Count(o => o.name == name + "(Clone)");
	}

	// the kind of item each frame's spawn gives, the spawn's wait cut short before the frame
	static string[] Spawned(int rounds, Action cutWait, params string[] kinds)
	{
		// One entry per round, each taken from a single frame.
		string[] order = new string[rounds];
		for (int i = 0; i < rounds; i++)
		{
			// Counts are taken before cutWait so that only clones added during the coming frame
			// raise a count.
			int[] before = kinds.Select(Count).ToArray();
			cutWait();
			Engine.Frame();
			// Picks the first kind in the given order whose count rose, so a frame that spawns two
			// kinds reports the earlier one, and a frame that spawns none gives null.
			order[i] = kinds.Where((k, n) => Count(k) > before[n]).FirstOrDefault();
		}
		return order;
	}

	static GameObject Spawn(GameObject prefab, Vector3 at)
	{
		// Placed with no rotation, then handed to AddItem so the spawner tracks it as it tracks
		// its own spawns.
		GameObject item = (GameObject)GameObject.Instantiate(prefab, at, Quaternion.identity);
		spawner.AddItem(item);
		return item;
	}

	static GameObject Catch(GameObject prefab)
	{
		// Placed on the ninja so they overlap, then 0.04 seconds, two steps of 0.02, let the
		// pickup run.
		GameObject item = Spawn(prefab, ninja.transform.position);
		Game.Run("wait 0.04");
		return item;
	}

	[Fact]
	public void MagnetPullsTheCoinsOnScreenToTheNinja()
	{
		Play("village_game");
		// Waits up to 10 seconds for at least two attractive items to be on screen.
		Assert.True(Game.Until(() => spawner.getAttractiveItems().Count >= 2, 10));
		Game.Hold(400, 300);
		// The expected total is the points so far plus every on-screen coin's CoinPoints, since
		// the magnet should collect them all.
		int points = Game.Points(), coins = spawner.getAttractiveItems().Sum(c => c.GetComponent<CoinController>().CoinPoints);
		Catch(spawner.magnetPrefab);
		Assert.True(Game.Printed("sound: magnet"));
		Game.Run("wait 0.4");
		Assert.Empty(spawner.getAttractiveItems());
		Assert.Equal(points + coins, Game.Points());
	}

	[Fact]
	public void PurseStartsACoinBloom()
	{
		Play("village_game");
		Game.Hold(400, 300);
		Catch(spawner.pursePrefab);
		Assert.True(spawner.CoinBloom);
		// The bloomer must appear within 4.5 seconds of the purse being caught.
		Assert.True(Game.Until(() => GameObject.Find("coin_bloomer(Clone)") != null, 4.5f));
		Vector3 bloom = GameObject.Find("coin_bloomer(Clone)").transform.position;
		Game.Run("wait 0.2");
		// Exactly seven coins must lie within 90 across and 60 up or down of the bloomer 0.2
		// seconds after it appears.
		Assert.Equal(7, spawner.getAttractiveItems().Count(c => Mathf.Abs(c.transform.position.x - bloom.x) <= 90 && Mathf.Abs(c.transform.position.y - bloom.y) <= 60));
		Game.Run("wait 12");
		Assert.False(spawner.CoinBloom);
	}

	[Fact]
	public void HeartAddsALifeAndFliesToTheHud()
	{
		Play("village_game");
		Game.Hold(400, 600);
		GameObject heart = Catch(spawner.heartPrefab);
		// The life count reads 4 right after the 0.04-second catch.
		Assert.Equal("4", Game.Shown("life_value"));
		Game.Run("wait 1.1");
		Assert.True(heart == null);
	}

	[Fact]
	public void LanternBonusLetsTouchesPlaceLanternsWorthPoints()
	{
		Play("village_game");
		Game.Hold(400, 600);
		GameObject bonus = Spawn(spawner.lanternBonusPrefab, ninja.transform.position);
		bonus.GetComponent<LanternBonusController>().LanternNum = 3;
		Game.Run("wait 1.6");
		// Splitting on the sound text leaves one more piece than there are matches, so one printed
		// sound gives two pieces and a count of 1.
		Assert.Equal(1, Game.output.ToString().Split("sound: lantern").Length - 1);
		Assert.Equal(new Vector3(559, 1240, 0), bonus.transform.position);
		Assert.Equal("3", Game.Shown("lantern_bonus_number"));
		Assert.NotNull(GameObject.Find("lantern_tutorial(Clone)"));
		// The tutorial stops the game with a time scale of 0 while it shows, and the 4.2-second
		// wait below still sees it end.
		Assert.Equal(0, Time.timeScale);
		Game.Run("wait 4.2");
		Assert.Null(GameObject.Find("lantern_tutorial(Clone)"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("lantern_tutorial_shown", 0));

		// Touches at x 150, 300, 450 and 600 on y 300, one more than LanternNum allows, so the
		// last touch must place nothing.
		for (int i = 1; i <= 4; i++) Game.Touch(150 * i, 300);
		GameObject[] lanterns = GameObject.FindObjectsOfType(typeof(LanternController)).Select(l => ((LanternController)l).gameObject).ToArray();
		Assert.Equal(new[] { 150f, 300, 450 }, lanterns.Select(l => l.transform.position.x));
		Assert.Equal("3", lanterns[0].GetComponentInChildren<tk2dTextMesh>().shownText);
		Assert.True(bonus == null);
		Assert.False(spawner.LanternEnabled);

		int points = Game.Points();
		// Resting the ninja on the first lantern, at 150 and 300, must be worth 15 points within
		// 0.1 seconds.
		Game.Hold(150, 300);
		Game.Run("wait 0.1");
		Assert.Equal(points + 15, Game.Points());
		Game.Run("wait 1");
		Assert.Equal(Vector3.one, lanterns[1].transform.localScale);
	}

	[Fact]
	public void LanternHintShowsTwiceAndOnlyInTheVillage()
	{
		// Each Play clears the prefs, so the forrest run starts with no hint count. The village
		// run sets the count to 2 first, and in neither level may the hint show.
		foreach (string level in new[] { "forrest_game", "village_game" })
		{
			Play(level);
			if (level == "village_game") PlayerPrefs.SetInt("lantern_tutorial_shown", 2);
			Game.Hold(400, 600);
			Catch(spawner.lanternBonusPrefab).GetComponent<LanternBonusController>().LanternNum = 5;
			Game.Run("wait 1.6");
			Assert.Null(GameObject.Find("lantern_tutorial(Clone)"));
			Assert.Equal(1, Time.timeScale);
			Assert.True(spawner.LanternEnabled);
		}
	}

	[Fact]
	public void HeavyDoublesTheWeightForAWhile()
	{
		Play("village_game");
		// A gravity of -1 lets the ninja drift slowly rather than stay fixed.
		Game.Hold(400, 600, -1);
		GameObject heavy = Catch(spawner.heavyPrefab);
		// Mass is 6 while heavy and back to 3 once it wears off.
		Assert.Equal(6, ninja.rigidbody.mass);
		Assert.True(ninja.Heavy);
		Game.Run("wait 1.6");
		Game.Near(new Vector3(325, 1240, 0), heavy.transform.position);
		// Heavy must be over by 6.94 seconds after the catch: 0.04 plus 1.6 plus 5.3.
		Game.Run("wait 5.3");
		Assert.False(ninja.Heavy);
		Assert.Equal(3, ninja.rigidbody.mass);
		Assert.True(heavy == null);
	}

	[Fact]
	public void BeerMakesTheNinjaDrunkAndGravityOffCancelsIt()
	{
		Play("forrest_game");
		Game.Hold(400, 600);
		Catch(spawner.beerPrefab);
		Assert.True(ninja.Drunk);
		Assert.True(GameObject.Find("ninja_drunk_sprite").renderer.enabled);
		Assert.False(GameObject.Find("ninja_sprite").renderer.enabled);
		// A touch 30 units left of the ninja must leave it moving with negative x speed while
		// drunk.
		Game.Touch(370, 600);
		Game.Run("wait 0.04");
		Assert.True(ninja.rigidbody.velocity.x < 0);

		// Hold sets gravity to -1, so gravity-off has a non-zero gravity to cancel and later
		// restore.
		Game.Hold(400, 600, -1);
		Catch(spawner.gravityOffPrefab);
		Assert.False(ninja.Drunk);
		Assert.True(ninja.GravityOff);
		Assert.Equal(Vector3.zero, Physics.gravity);
		Assert.Null(GameObject.Find("beer(Clone)"));

		// Beer in turn ends gravity-off and brings back the -1 set by Hold, not the level's usual
		// gravity.
		Catch(spawner.beerPrefab);
		Assert.True(ninja.Drunk);
		Assert.False(ninja.GravityOff);
		Assert.Equal(-1, Physics.gravity.y);
		Game.Run("wait 6");
		Assert.False(ninja.Drunk);
		Assert.True(GameObject.Find("ninja_sprite").renderer.enabled);
	}

	[Fact]
	public void GravityOffLastsAWhile()
	{
		Play("volcano_game");
		Game.Hold(400, 600, -1);
		Catch(spawner.gravityOffPrefab);
		Assert.Equal(Vector3.zero, Physics.gravity);
		// Gravity-off must still be on 6.74 seconds after the catch and over by 6.94.
		Game.Run("wait 6.7");
		Assert.True(ninja.GravityOff);
		Game.Run("wait 0.2");
		Assert.Equal(-1, Physics.gravity.y);
		Assert.False(ninja.GravityOff);
	}

	[Fact]
	public void BurgerGrowsTheNinjaForAWhile()
	{
		Play("village_game");
		Game.Hold(400, 600);
		Catch(spawner.burgerPrefab);
		Game.Run("wait 1.1");
		Game.Near(new Vector3(1.5f, 1.5f, 1.5f), ninja.transform.localScale);
		// After 12.2 seconds in all, the ninja must be back to its normal scale.
		Game.Run("wait 11.1");
		Game.Near(Vector3.one, ninja.transform.localScale);
	}

	[Fact]
	public void FanBringsAnAirTunnelThatBlowsTheNinjaSideways()
	{
		Play("forrest_game");
		Game.Hold(400, 300);
		Catch(spawner.fanPrefab);
		GameObject tunnel = GameObject.Find("air_tunnel(Clone)");
		AirTunnelController air = tunnel.GetComponent<AirTunnelController>();
		Game.Run("wait 1.1");
		Assert.Equal(400, tunnel.transform.position.x);
		Game.Run("wait 0.1");
		Assert.Equal(0, Physics.gravity.x);
		// Gravity only turns sideways once the ninja sits at the tunnel's height.
		Game.Hold(400, tunnel.transform.position.y);
		Game.Run("wait 0.3");
		// Either direction passes: if Left, gravity x must exceed 1000 and the ninja must move
		// right; otherwise neither may hold.
		Assert.Equal(air.Left, Physics.gravity.x > 1000);
		Assert.Equal(air.Left, ninja.rigidbody.velocity.x > 0);
		Assert.NotNull(GameObject.Find("air_trail(Clone)"));
		Game.Run("wait 10");
		Assert.True(tunnel == null);
	}

	[Fact]
	public void ArmorTakesFourHitsBeforeTheSpikesKill()
	{
		Play("volcano_game");
		Game.Hold(400, 600);
		// The flag is set by hand and must be cleared once the last piece is lost.
		ItemSpawnManager.ARMOR_SPAWNED = true;
		Catch(spawner.armorPrefab);
		string[] pieces = { "armlet_left", "armlet_right", "mask", "helmet" };
		Assert.All(pieces, p => Assert.NotNull(GameObject.Find(p)));
		// Each round holds the ninja at y 120 for 0.04 seconds, which costs one piece in the
		// listed order while the life count stays at 3, then lifts it back to 600.
		for (int hit = 0; hit < 4; hit++)
		{
			Game.Hold(400, 120);
			Game.Run("wait 0.04");
			Game.Hold(400, 600);
			Game.Run("wait 0.04");
			Assert.Null(GameObject.Find(pieces[hit]));
			Assert.Equal("3", Game.Shown("life_value"));
		}
		Assert.False(ItemSpawnManager.ARMOR_SPAWNED);
		// With no armor left, the next touch at y 120 costs a life.
		Game.Hold(400, 120);
		Game.Run("wait 0.04");
		Assert.Equal("2", Game.Shown("life_value"));
	}

	[Fact]
	public void ShurikenWarnsEntersWaitsLeavesAndKills()
	{
		Play("volcano_game");
		Game.Hold(400, 600);
		GameObject shuriken = Spawn(spawner.shurikenPrefab, new Vector3(400, 700, 120));
		Assert.NotNull(GameObject.Find("exclamation_mark(Clone)"));
		Game.Run("wait 5.1");
		Vector3 stop = shuriken.transform.position;
		// The stop must be at a sixth or five sixths of the 800 screen width, or five sixths of
		// the 1280 height, which are Boot's default screen sizes.
		Assert.True(stop.x == 800 / 6f || stop.x == 800 * 5 / 6f || stop.y == 1280 * 5 / 6f);
		Assert.Null(GameObject.Find("exclamation_mark(Clone)"));
		Game.Run("wait 5.8");
		Assert.Equal(stop, shuriken.transform.position);
		Game.Run("wait 2.4");
		Assert.True(shuriken == null);

		// A second shuriken is started at the origin, and the ninja is moved onto it once it has
		// stopped.
		shuriken = Spawn(spawner.shurikenPrefab, Vector3.zero);
		Game.Run("wait 5.1");
		Game.Hold(shuriken.transform.position.x, shuriken.transform.position.y);
		Game.Run("wait 0.04");
		Assert.Equal("2", Game.Shown("life_value"));
		Assert.False(ninja.Alive);
	}

	[Fact]
	public void BrickPlatformsCrossTheScreen()
	{
		Play("volcano_game");
		Game.Hold(400, 600);
		GameObject platform = Spawn(spawner.brickPlatform2Prefab, new Vector3(400, 600, 132));
		Assert.Equal(2, platform.GetComponentsInChildren<SingleBrickController>().Length);
		Game.Run("wait 0.04");
		float x = platform.transform.position.x;
		// Within 0.04 seconds the platform is moved to just off either side of the screen.
		Assert.True(x < 0 || x > 800);
		Game.Run("wait 2");
		// It crosses at 50 units a second: exactly 100 units in 2 seconds.
		Assert.Equal(100, Mathf.Abs(platform.transform.position.x - x), 0);
		Vector3 brick = platform.GetComponentInChildren<SingleBrickController>().transform.position;
		Game.Hold(brick.x, brick.y);
		Game.Run("wait 0.04");
		Assert.True(Game.Printed("sound: lantern"));
		Assert.True(Game.Until(() => platform == null, 40));
	}

	[Fact]
	public void GoldBarTakesThreeHitsForThreeHundredPoints()
	{
		Play("village_game");
		Game.Hold(400, 300);
		// no coins in the bar's way
		SpawnParams.SPAWN_BRONZE = SpawnParams.SPAWN_SILVER = SpawnParams.SPAWN_GOLD = SpawnParams.SPAWN_DIAMOND = 1000;
		// The second call must add no second bar while the first one exists.
		spawner.SpawnGoldBar();
		spawner.SpawnGoldBar();
		Assert.Single(GameObject.FindObjectsOfType(typeof(GoldBarController)));
		GameObject bar = GameObject.Find("gold_bar(Clone)");
		Game.Run("wait 0.04");
		// Waits until the bar is well inside the 800-wide screen before hitting it.
		Assert.True(Game.Until(() => bar.transform.position.x > 150 && bar.transform.position.x < 650, 15));
		int points = Game.Points();
		// Each round first checks that the children's sprite names show the hits left, then
		// touches the bar and moves the ninja 150 below it.
		for (int left = 3; left >= 1; left--)
		{
			Assert.Equal(new[] { "gold_" + left, "gold_bar_" + left }, bar.GetComponentsInChildren<tk2dSprite>().Select(s => s.name));
			Game.Hold(bar.transform.position.x, bar.transform.position.y);
			Game.Run("wait 0.04");
			Game.Hold(bar.transform.position.x, bar.transform.position.y - 150);
			Game.Run("wait 0.04");
		}
		Assert.True(Game.Until(() => bar == null, 1));
		Assert.Equal(points + 300, Game.Points());
		Assert.Equal("^5WELL DONE !", Game.Shown("combo_text"));
		Assert.False(ItemSpawnManager.GOLD_BAR_SPAWNED);
	}

	[Fact]
	public void CloudsAndFloesCrossAndComeBack()
	{
		Play("volcano_game");
		foreach (string name in new[] { "cloud(Clone)", "floe(Clone)" })
		{
			// Each deco object must start off-screen, cross in within 30 seconds, leave within 120
			// and return within 120.
			Transform deco = GameObject.Find(name).transform;
			float x = deco.position.x;
			Assert.True(x < 0 || x > 800);
			Assert.True(Game.Until(() => deco.position.x > 0 && deco.position.x < 800, 30));
			Assert.True(Game.Until(() => deco.position.x < 0 || deco.position.x > 800, 120));
			Assert.True(Game.Until(() => deco.position.x > 0 && deco.position.x < 800, 120));
		}
	}

	[Fact]
	public void DragonEyesFollowTheNinjaAndTheDragonflyItsPath()
	{
		Play("village_game");
		Transform eyes = GameObject.Find("dragon_eyes").transform;
		// With the ninja at the top-right corner, the eyes sit 5 units right of and 5 above where
		// they rest when it is off the left edge.
		Game.Hold(800, 1280);
		Game.Run("wait 0.02");
		Game.Near(new Vector3(405, 905, 250), eyes.position);
		Game.Hold(-60, 600);
		Game.Run("wait 0.1");
		Game.Near(new Vector3(400, 900, 250), eyes.position);
		Vector3 dragonfly = GameObject.Find("dragonfly").transform.position;
		Game.Run("wait 3");
		Assert.NotEqual(dragonfly, GameObject.Find("dragonfly").transform.position);
	}

	[Fact]
	public void EachTapPuffsStars()
	{
		Play("village_game");
		Game.Hold(400, 600);
		Game.Touch(400, 600);
		// A single tap makes eight stars and one puff; the stars are gone after 0.3 seconds and
		// the puff after 0.6.
		Assert.Equal(8, Count("puff_star"));
		Assert.NotNull(GameObject.Find("puff(Clone)"));
		Game.Run("wait 0.3");
		Assert.Null(GameObject.Find("puff_star(Clone)"));
		Game.Run("wait 0.3");
		Assert.Null(GameObject.Find("puff(Clone)"));
	}

	[Fact]
	public void PaddleFollowsTheTiltAndBouncesTheNinja()
	{
		Play("village_game", GameModeManager.GameMode.PAD_MODE);
		Transform paddle = GameObject.Find("paddle(Clone)").transform;
		// In pad mode the paddle starts at 400, 280, 130.
		Assert.Equal(new Vector3(400, 280, 130), paddle.position);
		Game.Hold(100, 900);
		Game.Run("tilt 0.5", "wait 0.1");
		// A tilt of 0.5 for 0.1 seconds puts it at x 350, to two decimals.
		Assert.Equal(350, paddle.position.x, 2);
		Game.Run("tilt -1", "wait 3");
		// After 3 seconds at tilt -1 it rests at exactly 700.
		Assert.Equal(700, paddle.position.x);

		Game.Run("tilt 0");
		Game.Hold(700, 360);
		// Falling at 300 units a second onto the paddle at x 700 must turn into upward speed with
		// the bounce sound.
		ninja.rigidbody.velocity = new Vector3(0, -300, 0);
		Game.Run("wait 0.1");
		Assert.True(ninja.rigidbody.velocity.y > 0);
		Assert.True(Game.Printed("sound: lantern"));

		// Once the ninja is off the right edge, the paddle must be back at its start.
		Game.Hold(900, 600);
		Game.Run("tilt 1", "wait 0.1");
		Assert.Equal(new Vector3(400, 280, 130), paddle.position);
	}

	[Fact]
	public void ItemsWaitForTheirPoints()
	{
		Play("village_game");
		Game.Hold(400, 300);
		string[] kinds = { "purse", "lantern_bonus", "beer", "magnet", "heart", "heavy", "burger" };
		// One chained assignment zeroes every wait for these kinds; in the village the obstacle
		// wait gives beer and the bonus wait gives burger.
		Action cutWaits = () => SpawnParams.SPAWN_PURSE = SpawnParams.SPAWN_LANTERN = SpawnParams.SPAWN_DEP_OBST
			= SpawnParams.SPAWN_MAGNET = SpawnParams.SPAWN_HEART = SpawnParams.SPAWN_HEAVY = SpawnParams.SPAWN_DEP_BONUS = 0;
		cutWaits();
		Game.Run("wait 1");
		// With no points yet, none of these kinds may spawn even with every wait at zero.
		Assert.All(kinds, k => Assert.Equal(0, Count(k)));
		HudManager.STATIC_POINTS = 10;
		cutWaits();
		Game.Run("wait 0.1");
		// At 10 points only the purse, the lantern bonus and beer are allowed.
		Assert.Equal(new[] { 1, 1, 1, 0, 0, 0, 0 }, kinds.Select(Count));
		HudManager.STATIC_POINTS = 500;
		cutWaits();
		Game.Run("wait 0.1");
		// At 500 points every kind spawns, but the lantern bonus stays at one.
		Assert.Equal(new[] { 2, 1, 2, 1, 1, 1, 1 }, kinds.Select(Count));

		// a bronze coin's wait counts each frame once
		SpawnParams.SPAWN_BRONZE = 0;
		// The zero wait makes this frame spawn a coin, so the 0.5-second wait below starts here.
		Engine.Frame();
		SpawnParams.SPAWN_BRONZE = 0.5f;
		Game.Run("wait 0.3");
		// The wait is still 0.5 after 0.3 seconds, so it is not counted down but compared with
		// elapsed time, and it changes only once a coin spawns.
		Assert.Equal(0.5f, SpawnParams.SPAWN_BRONZE);
		Game.Run("wait 0.3");
		Assert.NotEqual(0.5f, SpawnParams.SPAWN_BRONZE);
	}

	[Fact]
	public void EachEpisodeHasItsObstaclesBonusesArmorAndPlatforms()
	{
		string[] obstacles = { "beer", "fan", "shuriken" }, bonuses = { "burger", "gravity_off" };
		Action cutObstacle = () => SpawnParams.SPAWN_DEP_OBST = 0, cutBonus = () => SpawnParams.SPAWN_DEP_BONUS = 0;
		Action cutOthers = () => SpawnParams.SPAWN_ARMOR = SpawnParams.SPAWN_PLAT = 0;
		string[] others = { "armor_item", "brick_platform_1", "brick_platform_2", "brick_platform_3" };

		Play("village_game");
		Game.Hold(400, 300);
		// 600 points are enough for every kind listed here.
		HudManager.STATIC_POINTS = 600;
		Assert.Equal(new[] { "beer", "beer" }, Spawned(2, cutObstacle, obstacles));
		Assert.Equal(new[] { "burger", "burger" }, Spawned(2, cutBonus, bonuses));
		Assert.Equal(new string[] { null }, Spawned(1, cutOthers, others));

		Play("forrest_game");
		Game.Hold(400, 300);
		HudManager.STATIC_POINTS = 600;
		Assert.Equal(new[] { "fan", "beer", "fan" }, Spawned(3, cutObstacle, obstacles));
		Assert.Equal(new[] { "burger", "gravity_off", "burger" }, Spawned(3, cutBonus, bonuses));
		Assert.StartsWith("brick_platform_", Spawned(1, cutOthers, others)[0]);
		// A platform spawn sets the next platform wait between 45 and 75.
		Assert.InRange(SpawnParams.SPAWN_PLAT, 45, 75);

		Play("volcano_game");
		Game.Hold(400, 300);
		HudManager.STATIC_POINTS = 600;
		Assert.Equal(new[] { "shuriken", "beer", "shuriken", "fan", "shuriken" }, Spawned(5, cutObstacle, obstacles));
		Assert.Equal(new[] { "burger", "gravity_off" }, Spawned(2, cutBonus, bonuses));
		Assert.Equal("armor_item", Spawned(1, cutOthers, others)[0]);
	}

	[Fact]
	public void OneLanternArmorAndGoldBarAtATime()
	{
		Play("volcano_game");
		Game.Hold(400, 300);
		HudManager.STATIC_POINTS = 150;
		// Only one lantern bonus and one armor may exist, so each one's second zeroed wait spawns
		// nothing.
		Assert.Equal(new[] { "lantern_bonus", null }, Spawned(2, () => SpawnParams.SPAWN_LANTERN = 0, "lantern_bonus"));
		Assert.Equal(new[] { "armor_item", null }, Spawned(2, () => SpawnParams.SPAWN_ARMOR = 0, "armor_item"));
		Assert.True(ItemSpawnManager.LANTERN_SPAWNED && ItemSpawnManager.ARMOR_SPAWNED);
		spawner.SpawnGoldBar();
		// While a gold bar exists, no brick platform spawns.
		Assert.Equal(new string[] { null }, Spawned(1, () => SpawnParams.SPAWN_PLAT = 0, "brick_platform_1", "brick_platform_2", "brick_platform_3"));
		spawner.SpawnGoldBar();
		Assert.Equal(1, Count("gold_bar"));
	}

	[Fact]
	public void ImpalementClearsTheItemsUntilTheNextNinja()
	{
		Play("volcano_game");
		Game.Hold(400, 300);
		Assert.True(Game.Until(() => spawner.getAttractiveItems().Count > 0, 5));
		spawner.SpawnGoldBar();
		ItemSpawnManager.LANTERN_SPAWNED = ItemSpawnManager.ARMOR_SPAWNED = true;
		spawner.LanternEnabled = spawner.CoinBloom = true;
		// A gravity of -500 at y 100 drives the ninja into the spikes within 0.04 seconds.
		Game.Hold(400, 100, -500);
		Game.Run("wait 0.04");
		Assert.Equal("2", Game.Shown("life_value"));
		Assert.Empty(spawner.getAttractiveItems());
		Assert.Equal(0, Count("gold_bar"));
		Assert.False(ItemSpawnManager.LANTERN_SPAWNED || ItemSpawnManager.ARMOR_SPAWNED || ItemSpawnManager.GOLD_BAR_SPAWNED);
		Assert.False(spawner.LanternEnabled || spawner.CoinBloom);
		SpawnParams.SPAWN_BRONZE = 0;
		// Even with a zero coin wait, no coins come back while the ninja is gone.
		Game.Run("wait 0.3");
		Assert.Empty(spawner.getAttractiveItems());
		// A new ninja, a different object from the one Play found, must appear within 3 seconds,
		// after which coins spawn again.
		Assert.True(Game.Until(() => Game.Ninja() != null && Game.Ninja() != ninja.gameObject, 3));
		Game.Run("wait 0.1");
		Assert.NotEmpty(spawner.getAttractiveItems());
	}
}
