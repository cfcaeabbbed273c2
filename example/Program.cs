/*
 * Runs the game scripts as a console program on the stub engine. Start fills PlayerLoop.scenes
 * with one builder per build index and loads one scene. Run turns each text command into a
 * message, a collision, a key press, a move or a wait, then steps the engine. The builders create
 * named objects with Make and Add and wire the fields the game scripts read, so commands and tests
 * reach those objects by name through Named. All of this state is static in PlayerLoop and is
 * shared by Main and the tests alike.
 */
using System;
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Plays the engine's and the editor scenes' part: builds the four scenes by build index, starts
/// the first and runs one command a line from standard input.
/// </summary>
public static class Program
{
	static void Main ()
	{
		// Build index 0 is the main menu, so a run always begins there.
		Start (0);
		string line;
		// The quit flag is checked before the next line is read, so a command that quits ends the
		// loop once its frame has run.
		while (!PlayerLoop.quit && (line = Console.ReadLine ()) != null)
			Run (line);
	}

	// Registers the scenes and loads the given one.
	public static void Start (int scene)
	{
		// The array order fixes the build indices: 0 main menu, 1 level select, 2 gameplay, 3
		// dinosaur selection.
		Action[] builders = { MainMenuScene, LevelSelectScene, GameplayScene, DinoSelectionScene };
		for (int i = 0; i < builders.Length; i++) {
			// Each lambda needs its own copy of the index. If they all captured i, every one would
			// see its final value 4 and fail on builders[4].
			int level = i;
			PlayerLoop.scenes [level] = () => {
				// Every load writes "scene N", and the tests count these lines to tell which
				// scenes were loaded.
				Console.WriteLine ("scene " + level);
				builders [level] ();
			};
		}
		PlayerLoop.Load (scene);
	}

	public static void Run (string line)
	{
		// Runs of spaces give no empty words, and a blank line returns without running a frame.
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		switch (words [0]) {
		case "hit":
			// The player must be active, because FindWithTag skips inactive objects, while the
			// target may be any object. Each side gets OnCollisionEnter with a Collision that
			// names the other, as a physical contact would.
			GameObject player = GameObject.FindWithTag ("Player"), target = Named (words [1]);
			PlayerLoop.Send (target, "OnCollisionEnter", new Collision (player));
			PlayerLoop.Send (player, "OnCollisionEnter", new Collision (target));
			break;
		case "put":
			Named (words [1]).transform.position = new Vector3 (float.Parse (words [2]), float.Parse (words [3]), float.Parse (words [4]));
			break;
		case "key":
			// Only KeyCode names parse (B, Escape). The press is seen by Input only during the
			// frame that Run steps at its end.
			PlayerLoop.Press (Enum.Parse<KeyCode> (words [1]));
			break;
		case "wait":
			// Seconds become whole frames at 60 per second: "wait 0.5" runs 30 frames and "wait
			// 1.5" runs 90. "wait 0" runs none, and the early return skips the extra frame.
			for (int frames = (int)Math.Round (float.Parse (words [1]) * 60); frames > 0; frames--)
				PlayerLoop.Frame ();
			return;
		case "show":
			// With a name this shows that one object, active or not; without one it shows every
			// active object. Each line lists the object's components through their ToString.
			foreach (var g in words.Length > 1 ? new [] { Named (words [1]) } : PlayerLoop.objects.Where (o => o.activeInHierarchy).ToArray ())
				Console.WriteLine (g.name + (g.activeInHierarchy ? " on: " : " off: ") + string.Join (", ", g.GetComponents<Component> ().AsEnumerable ()));
			break;
		default:
			// Any other word is taken as a method name and the remaining words as int arguments,
			// so "PlayLevel 2" calls a one-int PlayLevel with 2; a word that is not an int throws.
			// The objects are copied first because a handler may create objects while the list is
			// being walked.
			object[] args = words.Skip (1).Select (w => (object)int.Parse (w)).ToArray ();
			foreach (var g in PlayerLoop.objects.Where (o => o.activeInHierarchy).ToArray ())
				PlayerLoop.Send (g, words [0], args);
			break;
		}
		// Running one frame after each command lets Start, Update, coroutines, delayed destroys
		// and scene switches react to it.
		PlayerLoop.Frame ();
	}

	// Any object of the scene, active or not.
	public static GameObject Named (string name)
	{
		// First throws when no object has the name; when two share it, the one made earlier wins.
		return PlayerLoop.objects.First (g => g.name == name);
	}

	/// <summary>
	/// The position is local. Under a parent it is an offset, so the Soldier at the default zero
	/// sits exactly where its ArmyTruck is.
	/// </summary>
	static GameObject Make (string name, Transform parent = null, bool active = true, string tag = "Untagged", Vector3 position = default)
	{
		var g = new GameObject (name) { tag = tag };
		g.SetActive (active);
		g.transform.SetParent (parent);
		g.transform.localPosition = position;
		return g;
	}

	static T Add<T> (string name, Transform parent = null, bool active = true) where T : Component, new ()
	{
		return Make (name, parent, active).AddComponent<T> ();
	}

	static void MainMenuScene ()
	{
		var menu = Add<MainMenu> ("MainMenu");
		menu.game_identifier = "com.example.dinosaur";
		menu.exitDiag = Make ("ExitDialog", active: false);
		Add<Text> ("coinsValueonComplete");
		Add<Image> ("PlayGlow").gameObject.AddComponent<GlowEffect> ();
	}

	static void LevelSelectScene ()
	{
		var select = Add<LevelSelect> ("LevelSelect");
		select.groupLevls = new [] { Make ("Page1"), Make ("Page2", active: false) };
		for (int i = 0; i < 6; i++)
			select.LevelButtons.Add (Add<Button> ("Level" + (i + 1), select.groupLevls [i / 3].transform));
		select.Load_Screen = Make ("LoadScreen", active: false);
		select.Locked = true;
		select.FillBar = Add<Slider> ("FillBar");
		Add<Text> ("coinsValueonComplete");
	}

	static void DinoSelectionScene ()
	{
		var select = Add<dinoSelection> ("DinoSelection");
		select.groupLevls = new [] { Make ("Dino1"), Make ("Dino2", active: false), Make ("Dino3", active: false) };
		select.buy = Make ("Buy", active: false);
		select.play = Make ("Play");
		Add<Text> ("CoinsVal");
		Add<Text> ("Price");
	}

	static void GameplayScene ()
	{
		var logic = Add<GameLogic> ("GameLogic");
		logic.pauseObj = Make ("PausePanel", active: false);
		logic.helpObj = Make ("HelpPanel", active: false);
		logic.levelComplete = Make ("LevelComplete", active: false);
		Add<Text> ("coinsValueonComplete", logic.levelComplete.transform);
		Add<Button> ("Next", logic.levelComplete.transform);
		logic.levelFail = Make ("LevelFail", active: false);
		logic.infoDialog = Make ("InfoDialog", active: false);
		for (int i = 1; i <= 6; i++)
			Make ("Info" + i, logic.infoDialog.transform, false);
		Add<GameControl> ("GameControl");
		Make ("level1Pos");

		// The Player tag is what the hit command looks up.
		var player = Make ("Player", tag: "Player", position: new Vector3 (0, 0, 100));
		var kill = player.AddComponent<KillHuman> ();
		kill.Police = Make ("PolicePanel", active: false);
		kill.ManA = Make ("ManAPanel", active: false);
		kill.ManB = Make ("ManBPanel", active: false);
		kill.ManC = Make ("ManCPanel", active: false);
		kill.ManD = Make ("ManDPanel", active: false);
		kill.Army = Make ("ArmyPanel", active: false);
		kill.blood = Add<ParticleSystem> ("Blood", active: false).gameObject;
		kill.particle = Make ("BloodSplash", active: false).transform;
		for (int i = 1; i <= 3; i++)
			Add<Animation> ("Dino" + i, player.transform);
		logic.player1 = player;

		var rig = Add<MobileControlRig> ("ControlRig");
		Add<Image> ("MobileJoystick", rig.transform, false);
		Add<Image> ("joyBg", rig.transform, false);
		Add<Text> ("Timer");
		Add<Text> ("CoinsVal");
		Add<Image> ("FillBar");
		Make ("MainCamera", tag: "MainCamera").AddComponent<Camera> ();
		Add<Camera> ("FrontCamera").enabled = false;
		foreach (var sound in new [] { "scream", "bgmusic", "gameplay_level_complete", "gameplay_level_fail", "mainmenu_button_click",
			"carCrash", "carDestruction", "gameplay_human_death", "gameplay_human_death2" })
			Add<AudioSource> (sound);

		Transform level = Make ("Level1").transform;
		logic.level1 = level.gameObject;
		logic.level2 = Make ("Level2", active: false);
		logic.level3 = Make ("Level3", active: false);
		logic.level4 = Make ("Level4", active: false);
		Transform dust = Add<ParticleSystem> ("BuildingDust", level).transform;
		GameObject brokenBuilding = Make ("BrokenBuilding", active: false);
		// All 40 buildings share one dust particle system and one broken-building object.
		for (int i = 1; i <= 40; i++) {
			var building = Add<Buildings> ("Building" + i, level);
			building.gameObject.AddComponent<Rigidbody> ();
			building.particle = dust;
			building.BrokenBuilding = brokenBuilding;
		}
		Transform smoke = Add<ParticleSystem> ("CarSmoke", level, false).transform;
		GameObject brokenCar = Make ("BrokenCar", active: false);
		for (int i = 1; i <= 2; i++) {
			var car = Add<CarPoint> ("Car" + i, level);
			car.gameObject.AddComponent<BoxCollider> ();
			car.gameObject.AddComponent<Rigidbody> ();
			// Only Car1 gets a spline mover.
			if (i == 1)
				car.gameObject.AddComponent<splineMove> ();
			car.particle = smoke;
			car.brokenCar = brokenCar;
		}
		var hurdle = Add<HurdlePoint> ("Hurdle1", level);
		hurdle.gameObject.AddComponent<Rigidbody> ();
		hurdle.particle = Make ("HurdleDust", level).transform;

		// The four men stand 30 units out along each axis, with the police at (30, 0, 30) and the
		// army truck at (-30, 0, 30). The attack tests move the player onto these points.
		Make ("ManA", level, position: new Vector3 (30, 0, 0)).AddComponent<splineMove> ();
		Make ("ManB", level, position: new Vector3 (0, 0, 30)).AddComponent<splineMove> ();
		Make ("ManC", level, position: new Vector3 (-30, 0, 0)).AddComponent<splineMove> ();
		Make ("ManD", level, position: new Vector3 (0, 0, -30)).AddComponent<splineMove> ();
		Make ("Police1", level, tag: "Police", position: new Vector3 (30, 0, 30));
		Make ("Soldier", Make ("ArmyTruck", level, position: new Vector3 (-30, 0, 30)).transform, tag: "Army");
	}
}
