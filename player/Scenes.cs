// The host's scenes: for each level, the placeholder objects and prefabs the game's scripts look up
// (names, tags, components, prefab fields, button wiring). The art is blank sprites of plausible sizes;
// colliders are where the game collides or is touched. A trailing _hd names the same scene.
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// The index of a name here is the level that loading by number opens, since Player.Start hands
	/// this array to Engine.levels.
	/// </summary>
	public static readonly string[] Levels = { "splash", "main_menu", "mode_selection", "episode_selection", "tutorial", "village_game", "forrest_game", "volcano_game" };

	public static void Build(string level)
	{
		// The "_hd" suffix is stripped, so "village_game_hd" builds exactly what "village_game"
		// builds. An unknown name logs an error and builds nothing.
		switch (level.EndsWith("_hd") ? level.Substring(0, level.Length - 3) : level)
		{
		case "splash": Splash(); break;
		case "main_menu": MainMenu(); break;
		case "mode_selection": ModeSelection(); break;
		case "episode_selection": EpisodeSelection(); break;
		case "tutorial": Tutorial(); break;
		case "village_game": Game("village"); break;
		case "forrest_game": Game("forrest"); break;
		case "volcano_game": Game("volcano"); break;
		default: Debug.LogError("no scene " + level); break;
		}
	}

	/// <summary>
	/// The position is local to the parent when one is given, and world otherwise. Omitted
	/// coordinates are 0.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Add returns the new component so its fields can be set. With returns the object so calls can
	/// be chained around it.
	/// </summary>
	static T Add<T>(GameObject go) where T : Component, new()
	{
		return go.AddComponent<T>();
	}

	static GameObject With<T>(GameObject go) where T : Component, new()
	{
		go.AddComponent<T>();
		return go;
	}

	/// <summary>
	/// The size is a Vector3 with z 0. The Renderer is added so each sprite has one, which Player's
	/// show checks for "hidden".
	/// </summary>
	static GameObject Sprite<T>(GameObject go, float w, float h) where T : tk2dBaseSprite, new()
	{
		Add<T>(go).size = new Vector3(w, h, 0);
		Add<Renderer>(go);
		return go;
	}

	static GameObject S(string name, GameObject parent, float w, float h, float x = 0, float y = 0, float z = 0)
	{
		return Sprite<tk2dSprite>(Obj(name, parent, x, y, z), w, h);
	}

	/// <summary>
	/// The text defaults to empty, which leaves value labels blank until a script writes to them.
	/// </summary>
	static GameObject Text(string name, GameObject parent, float x = 0, float y = 0, string text = "")
	{
		GameObject go = Obj(name, parent, x, y);
		tk2dTextMesh mesh = Add<tk2dTextMesh>(go);
		mesh.text = text;
		mesh.Commit();
		Add<Renderer>(go);
		return go;
	}

	/// <summary>
	/// The depth of 10 has no effect on contacts, because Engine's overlap test compares only x and
	/// y.
	/// </summary>
	static BoxCollider Box(GameObject go, float w, float h, bool trigger = false)
	{
		BoxCollider box = Add<BoxCollider>(go);
		box.size = new Vector3(w, h, 10);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// Every button is a 120 by 120 sprite with a collider of the same size, so a touch on it
	/// lands. The tk2dButton stores the target object and the method name; here the target is the
	/// camera or game_manager that carries the level's manager script.
	/// </summary>
	static GameObject Button(string name, GameObject parent, GameObject target, string message, float x = 0, float y = 0)
	{
		GameObject go = S(name, parent, 120, 120, x, y);
		Box(go, 120, 120);
		tk2dButton button = Add<tk2dButton>(go);
		button.targetObject = target;
		button.messageName = message;
		return go;
	}

	/// <summary>
	/// Engine.MakePrefab takes the object and its children out of the scene, so they are never
	/// found, updated or woken. The same object comes back so it can be assigned to a prefab field.
	/// </summary>
	static GameObject Prefab(GameObject go)
	{
		return Engine.MakePrefab(go);
	}

	static AudioClip Clip(string name)
	{
		// The clip carries only a name and no sound data.
		return new AudioClip { name = name };
	}

	static GameObject MainCamera()
	{
		// The name main_camera is what Player's touch by name looks up. The camera's z of -10
		// drops out there, because only x and y of the difference are used.
		GameObject camera = Obj("main_camera", null, 0, 0, -10);
		Add<Camera>(camera);
		return camera;
	}

	static GameObject Logo(string name, float w, float h)
	{
		// Splash gives HD and normal the same prefab, so both screen kinds see the same logo.
		return Prefab(With<LogoController>(S(name, null, w, h)));
	}

	static void Splash()
	{
		GameObject camera = MainCamera();
		// Screen.width and Screen.height already hold the host's resolution, because Player.Start
		// sets it before the splash is built.
		Add<tk2dCamera>(camera).forceResolution = new Vector2(Screen.width, Screen.height);
		SplashManager splash = Add<SplashManager>(camera);
		splash.companyLogoPrefabHD = splash.companyLogoPrefabNormal = Logo("company_logo", 600, 300);
		splash.gameLogoPrefabHD = splash.gameLogoPrefabNormal = Logo("game_logo", 700, 400);
		splash.backgroundHD = splash.backgroundNormal = Prefab(With<FadeAnimator>(S("splash_background", null, 800, 1280)));
		// The music manager is a live scene object here, not a prefab, so it is woken with the
		// splash scene.
		GameObject music = Obj("music_manager");
		Add<AudioSource>(music);
		MusicManager musicManager = Add<MusicManager>(music);
		musicManager.whip = Clip("whip");
		musicManager.gameTheme = Clip("game_theme");
	}

	static void MainMenu()
	{
		GameObject camera = MainCamera();
		MainMenuManager menu = Add<MainMenuManager>(camera);
		GameObject ad = Obj("ad_manager");
		// The tag is set before the object becomes a prefab, and Engine's Clone copies tags, so
		// every copy is tagged ad_manager.
		ad.tag = "ad_manager";
		menu.adManagerPrefab = Prefab(With<AdManager>(ad));
		S("background", null, 800, 1280);
		S("game_logo", null, 600, 300);
		// Each lantern gets a collider to be touched, a tk2dButton with no target or message, a
		// LanternButtonController and a "shine" child.
		foreach (string name in new[] { "play_button", "option_button", "about_button" })
		{
			GameObject lantern = S(name, null, 160, 220);
			Box(lantern, 160, 220);
			Add<tk2dButton>(lantern);
			Add<LanternButtonController>(lantern);
			S("shine", lantern, 200, 260);
		}
		Button("btn_exit", null, camera, "ExitGame");
		GameObject about = Obj("about_menu");
		S("about_box", about, 700, 800);
		Text("about_label", Obj("about_buttons", about), 0, 0, "ABOUT");
		Button("btn_about_back", about, camera, "GoBack");
		GameObject options = Obj("options_menu");
		GameObject optionButtons = Obj("options_buttons", options);
		Text("options_label", optionButtons, 0, 0, "OPTIONS");
		Button("btn_options_back", options, camera, "GoBack");
		GameObject music = Obj("music_option", optionButtons);
		// In each pair, the "on" button sends the Off message and the "off" button sends the On
		// message, so each button switches away from the state it is named after.
		With<MusicButtonController>(Button("btn_music_on", music, camera, "SetMusicOff"));
		With<MusicButtonController>(Button("btn_music_off", music, camera, "SetMusicOn"));
		GameObject sound = Obj("sound_option", optionButtons);
		With<MusicButtonController>(Button("btn_sound_on", sound, camera, "SetSoundOff"));
		With<MusicButtonController>(Button("btn_sound_off", sound, camera, "SetSoundOn"));
	}

	static void ModeSelection()
	{
		GameObject camera = MainCamera();
		Add<GameModeManager>(camera);
		S("background", null, 800, 1280);
		// village_lantern hangs under the lantern_label sprite, so it moves with it.
		S("village_lantern", S("lantern_label", null, 300, 100), 160, 220);
		Button("pad_mode", null, camera, "PadMode");
		Button("touch_mode", null, camera, "TouchMode");
		// (750, 1230) is near the top right corner of the default 800 by 1280 screen.
		Button("btn_back", null, camera, "GoBack", 750, 1230);
	}

	static void EpisodeSelection()
	{
		GameObject camera = MainCamera();
		Add<EpisodeSelectionManager>(camera);
		S("background", null, 800, 1280);
		foreach (string episode in new[] { "village", "forrest", "volcano" })
		{
			GameObject root = Obj(episode);
			With<LanternLabelController>(Button(episode + "_lantern", root, camera, "LoadEpisode"));
			S(episode + "_episode_image", root, 600, 500);
			// The arrows follow the episode order village, forrest, volcano: the first has no left
			// arrow and the last has no right arrow.
			if (episode != "volcano") Button(episode + "_right_arrow", root, camera, "NextEpisode");
			if (episode != "village") Button(episode + "_left_arrow", root, camera, "BackEpisode");
			GameObject box = S(episode + "_score_box", root, 600, 200);
			// Village has no lock and no label texts, so its value texts hang directly on the
			// score box. There, best sits at (150, 40) in the box. For the other episodes the
			// value sits at (150, 0) under the label at (-150, 40), which is (0, 40) in the box.
			GameObject best = box, gravity = box;
			if (episode != "village")
			{
				S(episode + "_lock", root, 200, 200, 0, 700);
				Text(episode + "_lock_text", root, 0, 560, "LOCKED");
				best = Text(episode + "_best_score_text", box, -150, 40, "BEST SCORE");
				gravity = Text(episode + "_gravity_level_text", box, -150, -40, "GRAVITY LEVEL");
			}
			Text(episode + "_best_score_value", best, 150, best == box ? 40 : 0);
			Text(episode + "_gravity_level_value", gravity, 150, gravity == box ? -40 : 0);
			// The mode text of forrest is spelled "forest_game_mode", unlike its other objects.
			Text((episode == "forrest" ? "forest" : episode) + "_game_mode", box, 0, 80);
		}
		Button("btn_tutorial", null, camera, "LoadTutorial", 400, 100);
		Button("btn_back", null, camera, "GoBack", 750, 1230);
	}

	static void Tutorial()
	{
		GameObject camera = MainCamera();
		Add<TutorialController>(camera);
		S("background", null, 800, 1280);
		With<LanternLabelController>(S("lantern", null, 160, 220));
		S("tutorial_screen_htp", null, 700, 300, 400, 300);
		S("tutorial_screen_htp_paddle", null, 700, 300, 400, 300);
		// This builds tutorial_1 to tutorial_4, all the same size and at the origin.
		for (int i = 1; i <= 4; i++) S("tutorial_" + i, null, 700, 900);
		// the buttons ride with the camera
		Button("next_button", camera, camera, "NextTutorial", 650, 100);
		Button("btn_play", camera, camera, "PlayGame", 400, 100);
		Button("btn_back", camera, camera, "GoBack", 750, 1230);
	}

	static void Game(string episode)
	{
		MainCamera();
		GameObject control = Obj("game_manager");
		GameManager manager = Add<GameManager>(control);
		ItemSpawnManager spawner = Add<ItemSpawnManager>(control);
		ComboManager combo = Add<ComboManager>(control);
		Add<TouchController>(control);
		IngameMusicStore sounds = Add<IngameMusicStore>(control);
		// GetFields with no flags returns the public fields, so every public field of
		// IngameMusicStore gets a clip named after that field.
		foreach (FieldInfo f in typeof(IngameMusicStore).GetFields()) f.SetValue(sounds, Clip(f.Name));
		DecoManager deco = Add<DecoManager>(control);

		GameObject hud = Obj("game_hud");
		Add<HudManager>(hud);
		S("life", hud, 50, 50, 40, 1240);
		Text("life_value", hud, 90, 1240);
		Text("points", hud, 400, 1240);
		With<GravityLevelScaler>(Text("gravity_level", hud, 400, 1190));
		S("new_episode_unlocked", null, 600, 300);
		S("layer_1", null, 800, 1280);
		// Forrest's spikes are named jungle_spikes, while village and volcano use the episode
		// name.
		GameObject spikes = S(episode == "forrest" ? "jungle_spikes" : episode + "_spikes", null, 800, 100);
		spikes.tag = "spikes";
		// Engine adds the scaled center to the position. The collider therefore sits at the
		// spikes' origin in village, 50 higher in forrest, and 400 right and 50 up in volcano.
		Box(spikes, 800, 100).center = episode == "village" ? Vector3.zero : new Vector3(episode == "volcano" ? 400 : 0, 50, 0);
		if (episode == "village")
		{
			// Only the village gets the dragon eyes and the dragonfly. The dragonfly's path has
			// three nodes, all at z 200.
			With<DragonEyesController>(S("dragon_eyes", null, 200, 60, 400, 900, 250));
			GameObject dragonfly = With<DragonFlyController>(S("dragonfly", null, 80, 40, -100, 1000, 200));
			iTweenPath path = Add<iTweenPath>(dragonfly);
			path.pathName = "dragon_fly_path_1";
			path.nodes = new[] { new Vector3(200, 1100, 200), new Vector3(500, 950, 200), new Vector3(900, 1050, 200) };
		}
		// The pause button sits at the top right and sends PauseGame to game_manager.
		Button("pause", null, control, "PauseGame", 750, 1230);
		GameObject pause = Obj("pause_menu");
		Button("btn_resume", pause, control, "ResumeGame", 0, 100);
		Button("btn_pause_menu", pause, control, "GoToMenu", 0, -100);
		GameObject over = Obj("game_over_menu");
		Add<GameOverManager>(over);
		GameObject scores = Obj("game_over_scores", over);
		Text("score_value", scores, 0, 200);
		Text("high_score_value", scores, 0, 150);
		Text("gravity_value", scores, 0, 100);
		Text("high_gravity_value", scores, 0, 50);
		Button("btn_replay", over, control, "Replay", -150, -200);
		Button("btn_game_over_menu", over, control, "GoToMenu", 150, -200);
		GameObject rating = Obj("rating_menu");
		Button("btn_rate", rating, control, "Rate", -150, -100);
		Button("btn_later", rating, control, "Later", 150, -100);

		// This single flying points prefab is shared by the coins, the lantern and the gold bar.
		GameObject flyingPoints = Prefab(With<FlyingPointsController>(Text("flying_points", null)));
		GameObject comboText = Obj("combo");
		Text("combo_text_normal", comboText);
		Text("combo_text", comboText);
		Text("combo_points", comboText, 0, -60);
		// The manager and the combo manager get the same prefab, which the gold bar is also given
		// further down.
		manager.comboTextPrefab = combo.comboTextPrefab = Prefab(With<ComboTextController>(comboText));
		GameObject gravityText = Obj("gravity_level_banner");
		Text("gravity_level_text", gravityText);
		manager.gravityLevelTextPrefab = Prefab(With<GravityLevelTextController>(gravityText));
		GameObject paddle = S("paddle", null, 200, 40);
		Box(paddle, 200, 40);
		// The paddle uses one prefab for both the normal and the HD field.
		manager.paddleNormal = manager.paddleHD = Prefab(With<PaddleController>(paddle));
		manager.ninjaPrefab = Ninja();

		spawner.coinBronzePrefab = Coin("coin_bronze", flyingPoints);
		spawner.coinSilverPrefab = Coin("coin_silver", flyingPoints);
		spawner.coinGoldPrefab = Coin("coin_gold", flyingPoints);
		spawner.diamondPrefab = Coin("diamond", flyingPoints);
		CoinBloomController bloomer = Add<CoinBloomController>(Obj("coin_bloomer"));
		// The bloomer's fields are set before it becomes a prefab. Engine's Clone copies field
		// values, so each spawned bloomer refers to these coin prefabs.
		bloomer.coinBronzePrefab = spawner.coinBronzePrefab;
		bloomer.coinSilverPrefab = spawner.coinSilverPrefab;
		bloomer.coinGoldPrefab = spawner.coinGoldPrefab;
		bloomer.diamondPrefab = spawner.diamondPrefab;
		spawner.coinBloomerPrefab = Prefab(bloomer.gameObject);

		// The bubble is one prefab that every item below shares.
		GameObject bubble = Prefab(With<BubbleController>(Sprite<tk2dAnimatedSprite>(Obj("bubble"), 130, 130)));
		spawner.magnetPrefab = Item<MagnetController>(Obj("magnet"), bubble).gameObject;
		spawner.pursePrefab = Item<PurseController>(Obj("purse"), bubble).gameObject;
		spawner.heartPrefab = Item<HeartController>(Obj("heart"), bubble).gameObject;
		spawner.heavyPrefab = Item<HeavyController>(Obj("heavy"), bubble).gameObject;
		spawner.beerPrefab = Item<BottleController>(Obj("beer"), bubble).gameObject;
		spawner.gravityOffPrefab = Item<GravityOffController>(Obj("gravity_off"), bubble).gameObject;
		spawner.burgerPrefab = Item<BurgerController>(Obj("burger"), bubble).gameObject;
		spawner.fanPrefab = Item<FanController>(Obj("fan"), bubble).gameObject;
		spawner.armorPrefab = Item<ArmorController>(Obj("armor_item"), bubble).gameObject;
		GameObject lanternBonus = Obj("lantern_bonus");
		Text("lantern_bonus_number", lanternBonus);
		// The lantern bonus alone gets a solid collider, so its contacts come as OnCollisionEnter
		// unless the other collider is a trigger.
		Item<LanternBonusController>(lanternBonus, bubble, false).lanternTutorialPrefab = Prefab(S("lantern_tutorial", null, 600, 400));
		spawner.lanternBonusPrefab = lanternBonus;
		GameObject lantern = S("lantern", null, 80, 110);
		Box(lantern, 80, 110);
		Text("lantern_number", lantern);
		Add<LanternController>(lantern).flyingPointsPrefab = flyingPoints;
		spawner.lanternPrefab = Prefab(lantern);

		GameObject bar = Obj("gold_bar");
		Add<BoxCollider>(bar);
		// The loop pairs a gold_i piece, 30 units up, with a gold_bar_i sprite for i = 1 to 3.
		for (int i = 1; i <= 3; i++)
		{
			S("gold_" + i, bar, 60, 60, 0, 30);
			S("gold_bar_" + i, bar, 200, 80);
		}
		GoldBarController goldBar = Add<GoldBarController>(bar);
		goldBar.comboTextPrefab = comboText;
		goldBar.flyingPointsPrefab = flyingPoints;
		spawner.goldBarPrefab = Prefab(bar);

		GameObject tunnel = Obj("air_tunnel");
		tunnel.tag = "air_tunnel";
		S("tunnel_up", tunnel, 800, 40);
		S("tunnel_down", tunnel, 800, 40);
		// The air trail prefab is hung on the tunnel's controller, and the tunnel itself then
		// becomes a prefab for the spawner.
		Add<AirTunnelController>(tunnel).trailPrefab = Prefab(With<AirTrailController>(S("air_trail", null, 200, 10)));
		spawner.airTunnelPrefab = Prefab(tunnel);

		GameObject shuriken = S("shuriken", null, 100, 100);
		shuriken.tag = "shuriken";
		Box(shuriken, 100, 100);
		Add<Shuriken2Controller>(shuriken).exclamationMarkPrefab = Prefab(S("exclamation_mark", null, 30, 100));
		spawner.shurikenPrefab = Prefab(shuriken);
		// These are the platforms of one, two and three bricks.
		spawner.brickPlatform1Prefab = Platform(1);
		spawner.brickPlatform2Prefab = Platform(2);
		spawner.brickPlatform3Prefab = Platform(3);

		// The cloud is placed at z 280 and the floe at z 90. Contacts ignore z, so only the depth
		// order changes.
		deco.cloudPrefab = Prefab(With<DecoMovingObjectController>(S("cloud", null, 300, 150, 0, 0, 280)));
		deco.floePrefab = Prefab(With<DecoMovingObjectController>(S("floe", null, 200, 60, 0, 0, 90)));
	}

	static GameObject Ninja()
	{
		GameObject ninja = Obj("ninja");
		ninja.tag = "ninja";
		// With drag 1, Engine's physics step keeps 1 - 1 * 0.02 = 0.98 of the velocity each step.
		// Falling from rest, the ninja moves at -9.81 * 0.02 * 0.98 ≈ -0.192 after one step; mass
		// divides only added forces.
		Rigidbody body = Add<Rigidbody>(ninja);
		body.mass = 3;
		body.drag = 1;
		// The collider is not a trigger, so the ninja gets OnCollisionEnter against solid
		// colliders and OnTriggerEnter against triggers such as coins.
		Box(ninja, 100, 100);
		S("ninja_sprite", ninja, 100, 100);
		S("ninja_drunk_sprite", ninja, 100, 100);
		S("ninja_killed_sprite", ninja, 100, 100);
		NinjaManager manager = Add<NinjaManager>(ninja);
		manager.puffAnimationPrefab = Prefab(With<BaseAnimationController>(Sprite<tk2dAnimatedSprite>(Obj("puff"), 120, 120)));
		manager.puffStarPrefab = Prefab(S("puff_star", null, 20, 20));
		GameObject armor = Obj("armor");
		Box(armor, 120, 140);
		// The armor pieces are four 40 by 40 children under one 120 by 140 collider.
		foreach (string piece in new[] { "armlet_left", "armlet_right", "mask", "helmet" }) S(piece, armor, 40, 40);
		manager.armorPrefab = Prefab(armor);
		return Prefab(ninja);
	}

	static GameObject Coin(string name, GameObject flyingPoints)
	{
		GameObject coin = S(name, null, 60, 60);
		// A trigger collider makes the meeting with the ninja an OnTriggerEnter on both sides in
		// Engine's physics step.
		coin.tag = "attractive";
		Box(coin, 60, 60, true);
		Add<CoinController>(coin).flyingPointsPrefab = flyingPoints;
		return Prefab(coin);
	}

	// an item shown in a bubble, caught when the ninja meets it
	static T Item<T>(GameObject go, GameObject bubble, bool trigger = true) where T : ItemInBubbleController, new()
	{
		// The sprite is 80 wide but the collider is 100. The item is a trigger unless the caller
		// passes false.
		Sprite<tk2dSprite>(go, 80, 80);
		Box(go, 100, 100, trigger);
		T item = Add<T>(go);
		item.bubblePrefab = bubble;
		// The result is not needed: MakePrefab returns the same object, and the caller reaches it
		// through item.gameObject.
		Prefab(go);
		return item;
	}

	static GameObject Platform(int bricks)
	{
		GameObject platform = Obj("brick_platform_" + bricks);
		for (int i = 0; i < bricks; i++)
		{
			// Bricks sit 80 apart along x, so three bricks lie at 0, 80 and 160, each with its own
			// 80 by 40 collider, edge to edge.
			GameObject brick = S("brick", platform, 80, 40, i * 80);
			Box(brick, 80, 40);
			Add<SingleBrickController>(brick);
		}
		Add<PlatformController>(platform);
		return Prefab(platform);
	}
}
