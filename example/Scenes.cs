// The game's scenes as the host builds them when the game loads one: plain objects holding what the
// scripts look up, with buttons aimed at the scene's controller. Art and sound are names only.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds each scene's objects and keeps the loaded level's prefabs.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The loaded scene's prefabs, by name.
	/// </summary>
	public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject> ();

	/// <summary>
	/// Rebuilds a scene from its name; an unknown name only empties Prefabs and builds nothing.
	/// </summary>
	public static void Build (string scene)
	{
		// Prefabs holds one scene's prefabs only, so a level's lookups never see those of the
		// scene before.
		Prefabs.Clear ();
		GameObject controller;
		switch (scene)
		{
			case "Logo":
				Controller<MelnelioLogoController> ();
				break;
			case "Splash":
				Controller<SplashController> ();
				break;
			case "Menu":
				Camera ();
				controller = Controller<MenuController> ();
				// Every pair is a button at the root that sends its method to the menu controller
				// when clicked.
				Buttons (controller, null, "ButtonPlay", "OnPlayClick", "ButtonAchieve", "OnAchieveClick", "ButtonHelp", "OnHelpClick",
					"ButtonInfo", "OnInfoClick", "ButtonErase", "OnEraseClick", "ButtonClose", "OnClose");
				// The label is the button's child; lookups by the button's name reach it through
				// GetComponentInChildren.
				Text ("Label", Button ("ButtonSound", "OnSoundClick", controller));
				// The erase dialog starts at z 10, which the tests read as hidden; shown, it sits
				// at z -2.
				Buttons (controller, Obj ("MenuErase", null, 14f, 21f, 10f), "ButtonYes", "OnEraseYes", "ButtonNo", "OnEraseNo");
				break;
			case "Help":
			case "Info":
				Camera ();
				Buttons (Controller<HelpController> (), null, "ButtonBack", "OnBackClick");
				break;
			case "Achieve":
				Camera ();
				for (int i = 1; i <= 6; i++)
					Obj ("Trophy" + i).AddComponent<tk2dSprite> ();
				Buttons (Controller<AchieveController> (), null, "ButtonBack", "OnBackClick");
				break;
			case "Cinematica":
				Camera ();
				Panels ("HistoryTop", "HistoryLeft", "HistoryCircle", "HistoryRight", "HistoryBottom");
				Buttons (Controller<CinematicController> (), null, "ButtonSkip", "OnSkipClick");
				break;
			case "Character":
				Camera ();
				controller = Controller<CharacterController> ();
				// The picture is a child of the character button, so its sliced sprite is found
				// under "ButtonCharacter".
				Obj ("Picture", Button ("ButtonCharacter", "OnCharacter", controller)).AddComponent<tk2dSlicedSprite> ();
				Buttons (controller, null, "ArrowLeft", "OnArrowLeft", "ArrowRight", "OnArrowRight", "ButtonBack", "OnBack");
				break;
			case "Map":
				Camera ();
				controller = Controller<MapController> ();
				GameObject map = Obj ("Map");
				for (int i = 1; i <= 5; i++)
				{
					GameObject level = Button ("Level" + i, "OnLevel" + i, controller, map);
					// Level buttons start off; with MaxLevel 2 the tests expect a click on Level3
					// to stay on the map.
					level.GetComponent<tk2dUIItem> ().enabled = false;
					// The icon is the button's child, so "Level1" finds its sprite; padlocks hang
					// off the map, not the button.
					Obj ("Icon" + i, level).AddComponent<tk2dSlicedSprite> ();
					Obj ("PadLock" + i, map);
				}
				Buttons (controller, null, "ButtonBack", "OnBack");
				break;
			case "SubLevel":
				Camera ();
				Obj ("IconLevel").AddComponent<tk2dSprite> ();
				Text ("Title").text = "Level";
				// With returns the GameObject, so GetComponent gets the controller back. Sounds
				// follow level order: level 2 plays "Level2Sound".
				Controller<SubLevelControl> ().With<AudioSource> ().GetComponent<SubLevelControl> ().Sounds =
					Clips ("Level1Sound", "Level2Sound", "Level3Sound", "Level4Sound", "Level5Sound");
				break;
			case "Level1":
			case "Level2":
			case "Level3":
			case "Level4":
			case "Level5":
				// All five levels share one layout, built by Level.
				Level ();
				break;
			case "LevelComplete":
				Camera ();
				Text ("TimeValue");
				Text ("ScoreValue");
				Text ("PointsValue");
				Obj ("Character").AddComponent<tk2dSprite> ();
				Buttons (Controller<LevelCompleteController> (), null, "ButtonNext", "OnNext", "ButtonTryAgain", "OnTryAgain", "ButtonMenu", "OnMenu");
				break;
			case "GameOver":
				Camera ();
				Obj ("IconDeath").AddComponent<tk2dSpriteAnimator> ();
				Buttons (Controller<GameOverController> (), null, "ButtonTryAgain", "OnTryAgain", "ButtonMenu", "OnMenu");
				break;
			case "CinematicaEnd":
				Camera ();
				Panels ("HistoryLeft1", "HistoryRight1", "HistoryLeft2", "HistoryLeft3", "HistoryRight2", "HistoryBottom");
				Buttons (Controller<CinematicaEndController> (), null, "ButtonSkip", "OnSkipClick");
				break;
		}
	}

	/// <summary>
	/// One layout for all five levels. LevelController comes first, as its Start sets what the
	/// others read.
	/// </summary>
	static void Level ()
	{
		LevelParamaters parameters = Obj ("Parameters").AddComponent<LevelParamaters> ();
		// The base speed; the tests expect 50 under Rocket, 15 under SlowMotion and 25 again once
		// a power-up ends.
		parameters.Speed = 25;
		parameters.LevelScrollSize = 20;
		parameters.ParalaxSize = 102.4f;
		parameters.AlertTime = 2f;
		parameters.BonusTickTime = 1f;
		parameters.TrapTickTime = 6f;
		parameters.FallingTickTime = 3f;
		parameters.ObstacleTickTime = 2f;
		parameters.PowerUpTickTime = 10f;
		parameters.PowerUpDuration = 5f;
		// The shake moves the camera off (0, 0, -10) when the hero takes damage.
		Camera ().With<CameraShake> ();

		// One banana prefab serves both as the heroes' BananaPrefab and as a bonus chance; Prefabs
		// keeps it once.
		GameObject banana = Prefab ("Banana", "Bonus", true);
		GameObject[] heroes = new GameObject[5];
		for (int i = 0; i < heroes.Length; i++)
		{
			// The UI item lets a click on the hero itself count as a jump.
			heroes[i] = Prefab ("Hero" + (i + 1), "Player", false).With<tk2dSprite> ().With<tk2dSpriteAnimator> ().With<tk2dUIItem> ()
				.With<AudioSource> ().With<BoxCollider> ();
			PlayerController player = heroes[i].AddComponent<PlayerController> ();
			player.BananaPrefab = banana;
			// Clip order is Jump, Damage, Death, Win.
			player.Sounds = Clips ("Jump", "Damage", "Death", "Win");
		}
		Obj ("LevelControl").AddComponent<LevelController> ().CharacterPrefabs = heroes;

		BackgroundController background = Obj ("BackgroundControl").AddComponent<BackgroundController> ();
		background.TreesPrefab = Tile ("Trees", 1);
		background.BackgroundPrefab = Tile ("Background", 2);
		Obj ("FarAway").With<FarAwayController> ().tag = "FarAway";

		ObjectGeneratorController generator = Obj ("ObjectGenerator").AddComponent<ObjectGeneratorController> ();
		// Starts active; the tests expect it off once the tree top ends the level.
		generator.IsActive = true;
		generator.FallingObjects = Chances (Prefab ("Coconut", "DangerObject", true));
		generator.ObstacleObjects = Chances (new[] { "SpikesH", "Spider", "Branch", "SpikesV" }
			.Select (name => Prefab (name, "Obstacle", false).With<ObstacleController> ().With<tk2dSprite> ()).ToArray ());
		generator.TrappingObjects = Chances (Prefab ("Dart", "DangerObject", true), Prefab ("Net", "Net", true));
		generator.BonusObjects = Chances (banana, Prefab ("Bunch", "Bonus", true), Prefab ("Life", "Bonus", true).With<tk2dSpriteAnimator> ());
		generator.PowerUpObjects = Chances (new[] { "Rocket", "SlowMotion", "Shield", "Magnet" }.Select (name => Prefab (name, "PowerUp", true)).ToArray ());
		generator.AlertPrefab = Prefab ("Alert", "Alert", false).With<AlertController> ().With<tk2dSpriteAnimator> ();

		PowerUpController powerUps = Obj ("PowerUpControl").AddComponent<PowerUpController> ();
		powerUps.RocketPrefab = Prefab ("RocketEffect", "Untagged", false).With<tk2dSpriteAnimator> ().With<Rigidbody> ();
		powerUps.MagnetPrefab = Prefab ("MagnetEffect", "Untagged", false).With<tk2dSpriteAnimator> ().With<Rigidbody> ();
		powerUps.SlowMotionPrefab = Prefab ("SlowMotionEffect", "Untagged", false).With<tk2dSpriteAnimator> ().With<Rigidbody> ();
		powerUps.ShieldPrefab = Prefab ("ShieldEffect", "Untagged", false).With<tk2dSpriteAnimator> ().With<Rigidbody> ();

		GameObject hud = Controller<HudLevelController> ();
		hud.name = "HudLevelControl";
		Text ("HudTime");
		Text ("HudPoints");
		Text ("HudScore");
		for (int i = 1; i <= 3; i++)
			Obj ("HudLife" + i).AddComponent<tk2dSpriteAnimator> ();
		Buttons (hud, null, "CocoLeft", "CocoLeftClick", "CocoRight", "CocoRightClick", "CocoJump", "CocoJumpClick", "CocoPause", "CocoPauseClick");
		// The pause menu waits at z 10 and is shown at z 0.
		GameObject pause = Obj ("MenuPause", null, 0f, 0f, 10f);
		Buttons (hud, pause, "ButtonContinue", "OnContinue", "ButtonTryAgain", "OnTryAgain", "ButtonMenu", "OnMenu");
		// This "ButtonSound" lives in the pause menu and sends OnSoundOff to the HUD.
		Text ("Label", Button ("ButtonSound", "OnSoundOff", hud, pause));

		// Must run after every Prefab call, Tile ones included; a prefab made after this loop
		// would not be passed.
		foreach (GameObject prefab in Prefabs.Values)
			EngineLoop.KeepOut (prefab);
	}

	/// <summary>
	/// A null parent leaves the object at the root; the position is local.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject go = new GameObject (name);
		go.transform.parent = parent?.transform;
		go.transform.localPosition = new Vector3 (x, y, z);
		return go;
	}

	/// <summary>
	/// Returns the object, not the component, so calls chain.
	/// </summary>
	static GameObject With<T> (this GameObject go) where T : Component, new()
	{
		go.AddComponent<T> ();
		return go;
	}

	/// <summary>
	/// The object is named after the type, for example "MenuController".
	/// </summary>
	static GameObject Controller<T> () where T : MonoBehaviour, new()
	{
		return Obj (typeof (T).Name).With<T> ();
	}

	/// <summary>
	/// The camera, with the listener and the audio source whose volume is the sound setting.
	/// </summary>
	static GameObject Camera ()
	{
		return Obj ("tk2dCamera", null, 0f, 0f, -10f).With<AudioListener> ().With<AudioSource> ();
	}

	static GameObject Button (string name, string method, GameObject target, GameObject parent = null)
	{
		GameObject button = Obj (name, parent);
		tk2dUIItem item = button.AddComponent<tk2dUIItem> ();
		item.sendMessageTarget = target;
		item.sendMessageMethod = method;
		return button;
	}

	/// <summary>
	/// Buttons from pairs of name and method.
	/// </summary>
	static void Buttons (GameObject target, GameObject parent, params string[] pairs)
	{
		// A trailing name without a method is skipped.
		for (int i = 0; i + 1 < pairs.Length; i += 2)
			Button (pairs[i], pairs[i + 1], target, parent);
	}

	static tk2dTextMesh Text (string name, GameObject parent = null)
	{
		return Obj (name, parent).AddComponent<tk2dTextMesh> ();
	}

	/// <summary>
	/// Story panels, waiting off the screen.
	/// </summary>
	static void Panels (params string[] names)
	{
		// Story panels wait at y 50; the tests read (0, 50, -1) as not yet shown.
		foreach (string name in names)
			Obj (name, null, 0f, 50f, -1f);
	}

	static AudioClip[] Clips (params string[] names)
	{
		return names.Select (name => new AudioClip (name)).ToArray ();
	}

	/// <summary>
	/// A prefab; one that falls has a Rigidbody and an AutoDestroyController.
	/// </summary>
	static GameObject Prefab (string name, string tag, bool falls)
	{
		GameObject prefab = Obj (name);
		prefab.tag = tag;
		if (falls)
			prefab.With<Rigidbody> ().With<AutoDestroyController> ();
		// A second prefab with the same name replaces the first in Prefabs.
		return Prefabs[name] = prefab;
	}

	/// <summary>
	/// A scrolling tile of two sprites.
	/// </summary>
	static GameObject Tile (string name, int scaleFactor)
	{
		GameObject tile = Prefab (name, "Background", false);
		tile.AddComponent<ScrollController> ().ScaleFactor = scaleFactor;
		// Children are named name + 1 and name + 2; the level's end shows the first and hides the
		// second.
		for (int i = 1; i <= 2; i++)
			Obj (name + i, tile).With<tk2dSprite> ().With<Renderer> ();
		return tile;
	}

	static ObjectProbability[] Chances (params GameObject[] prefabs)
	{
		// Every entry gets 50, so within a list each prefab is equally likely.
		return prefabs.Select (prefab => new ObjectProbability { ObjectPrefab = prefab, Probability = 50 }).ToArray ();
	}
}
