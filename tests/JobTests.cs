/*
 * Tests each player task by driving Program.Start and Program.Run against the stub engine. They
 * check named scene objects, PlayerPrefs values, GameManager fields and the console lines that the
 * stub writes. A StringWriter captures all console output, so counting exact lines shows which
 * scenes loaded, which ads were asked for and how many quits or links happened. The constructor
 * resets the static state before each test, and the tests run one at a time because of the
 * assembly attribute. Play loads a scene and runs commands, Run continues in the current scene,
 * and the small helpers look objects up by name.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// One test a job, each through the example's own scenes and commands, then the rules they rest on.
/// </summary>
public class JobTests
{
	/// <summary>
	/// This collects every Console.WriteLine, including Debug.Log, scene loads, "quit" and "open"
	/// lines.
	/// </summary>
	readonly StringWriter output = new StringWriter ();

	// Each test starts from an empty save, on level 1 with the first dinosaur.
	public JobTests ()
	{
		// xUnit makes a new instance for each test, so these resets run before every test and
		// point the console at that test's own writer.
		Console.SetOut (output);
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		KillHuman.isCaught = false;
		GameManager.Instance.CurrentLevel = 1;
		GameManager.Instance.CHaracterSelected = 0;
	}

	static void Play (int scene, params string[] commands)
	{
		// Start re-registers the builders, and Load destroys whatever scene the test had built
		// before.
		Program.Start (scene);
		Run (commands);
	}

	static void Run (params string[] commands)
	{
		foreach (var command in commands)
			Program.Run (command);
	}

	/// <summary>
	/// Only whole lines equal to the text are counted, so "scene 2" does not match "scene 20".
	/// </summary>
	int Written (string line) { return output.ToString ().Split (Environment.NewLine).Count (l => l == line); }
	static bool On (string name) { return Program.Named (name).activeInHierarchy; }
	/// <summary>
	/// This turns false once a destroy has removed the object from the scene list; an inactive
	/// object still exists.
	/// </summary>
	static bool Exists (string name) { return PlayerLoop.objects.Any (g => g.name == name); }
	static string TextOf (string name) { return Program.Named (name).GetComponent<Text> ().text; }
	static T Of<T> (string name) where T : Component { return Program.Named (name).GetComponent<T> (); }

	/// <summary>
	/// Escape opens the exit dialog; "noExitBtn" closes it. Both "yesExitBtn" and "Exit" are
	/// expected to quit, giving two "quit" lines. Quitting only sets a flag, so "PlayBtn" still
	/// runs and loads scene 1.
	/// </summary>
	[Fact]
	public void MainMenuShowsCoinsAsksBeforeQuittingAndPlays ()
	{
		PlayerPrefs.SetInt ("TotalCoins", 70);
		Play (0, "key Escape");
		Assert.Equal ("70", TextOf ("coinsValueonComplete"));
		Assert.Equal (1, Written ("ad: AdMob banner"));
		Assert.True (On ("ExitDialog"));
		Run ("noExitBtn");
		Assert.False (On ("ExitDialog"));
		Run ("yesExitBtn", "Exit");
		Assert.Equal (2, Written ("quit"));
		Run ("PlayBtn");
		Assert.Equal (1, Written ("scene 1"));
	}

	/// <summary>
	/// Each of the five buttons opens one page, and three of them are checked by address.
	/// </summary>
	[Fact]
	public void MainMenuLinksOpenTheirPages ()
	{
		Play (0, "MoreFunBtn", "fbBtn", "twitterBtn", "gpBtn", "RateUsBtn");
		Assert.Equal (1, Written ("open https://www.facebook.com/examplegames/"));
		Assert.Equal (1, Written ("open https://twitter.com/examplegames"));
		Assert.Equal (1, Written ("open https://play.google.com/store/apps/details?id=com.example.dinosaur"));
		Assert.Equal (5, output.ToString ().Split (Environment.NewLine).Count (l => l.StartsWith ("open https://")));
	}

	/// <summary>
	/// "wait 0.5" is 30 frames. The alpha is checked after 0.5 s, 1.25 s and 1.75 s, and must rise
	/// above 1, then fall again.
	/// </summary>
	[Fact]
	public void GlowPulsesUpAndDown ()
	{
		Play (0, "wait 0.5");
		float rising = Of<Image> ("PlayGlow").color.a;
		Run ("wait 0.75");
		float top = Of<Image> ("PlayGlow").color.a;
		Run ("wait 0.5");
		float falling = Of<Image> ("PlayGlow").color.a;
		Assert.True (rising > 0 && rising < top && top > 1 && falling < top, rising + " " + top + " " + falling);
	}

	/// <summary>
	/// With Level set to 2, only Level1 and Level2 are unlocked. After "navNext", Level4 counts as
	/// on because Page2 is now active, while Level1 is off under the hidden Page1. "navBack",
	/// "GameQuit" and Escape then give one quit and a load of the menu.
	/// </summary>
	[Fact]
	public void LevelSelectLocksLevelsPagesAndLoadsTheChosenOne ()
	{
		PlayerPrefs.SetInt ("TotalCoins", 40);
		Preferences.Instance.Level = 2;
		Play (1);
		Assert.Equal ("40", TextOf ("coinsValueonComplete"));
		Assert.True (Of<Button> ("Level2").interactable);
		Assert.False (Of<Button> ("Level3").interactable);
		Run ("navNext");
		Assert.True (On ("Level4"));
		Assert.False (On ("Level1"));
		Run ("navBack", "GameQuit", "key Escape");
		Assert.Equal (1, Written ("quit"));
		Assert.Equal (1, Written ("scene 0"));
		Play (1, "BackBtn");
		Assert.Equal (2, Written ("scene 0"));
		// "PlayLevel 2" arrives as PlayLevel(2). Six more frames from "wait 0.1" let the requested
		// load of scene 3 finish.
		Play (1, "PlayLevel 2");
		Assert.Equal (2, GameManager.Instance.CurrentLevel);
		Assert.True (On ("LoadScreen"));
		Assert.Equal (1f, Of<Slider> ("FillBar").value);
		Assert.Equal (2, Written ("ad: Heyzap interstitial"));
		Run ("wait 0.1");
		Assert.Equal (1, Written ("scene 3"));
	}

	/// <summary>
	/// From 1500 coins, the second dinosaur at 1200 leaves 300, and the third is priced 2000.
	/// Ownership is kept in PlayerPrefs, so after reloading, the second dinosaur shows Play.
	/// CHaracterSelected 1 counts from 0 and so means the second dinosaur.
	/// </summary>
	[Fact]
	public void DinosaurSelectionSellsADinosaurThatStaysOwned ()
	{
		PlayerPrefs.SetInt ("TotalCoins", 1500);
		Play (3);
		Assert.Equal ("0", TextOf ("Price"));
		Run ("navNext");
		Assert.Equal ("1200", TextOf ("Price"));
		Assert.True (On ("Buy"));
		Assert.False (On ("Play"));
		Run ("buyButton");
		Assert.Equal (300, PlayerPrefs.GetInt ("TotalCoins"));
		Assert.Equal ("300", TextOf ("CoinsVal"));
		Assert.True (On ("Play"));
		Run ("navNext");
		Assert.Equal ("2000", TextOf ("Price"));
		Play (3, "navNext");
		Assert.True (On ("Play"));
		Run ("GameQuit", "BackBtn");
		Assert.Equal (1, Written ("quit"));
		Assert.Equal (1, Written ("scene 1"));
		Play (3, "navNext", "PlayBtn");
		Assert.Equal (1, GameManager.Instance.CHaracterSelected);
		Assert.Equal (1, Written ("scene 2"));
	}

	/// <summary>
	/// Choosing dinosaur 1 leaves only Dino2 under the player. Level 2 shows the Info2 page. The
	/// timer and joystick wait until the info dialog is hidden.
	/// </summary>
	[Fact]
	public void LevelStartsWithTheChosenDinosaurAndItsHelpPage ()
	{
		GameManager.Instance.CHaracterSelected = 1;
		GameManager.Instance.CurrentLevel = 2;
		Play (2, "wait 0.1");
		Transform player = Program.Named ("Player").transform;
		Assert.Equal ("Dino2", string.Join (" ", player.Cast<Transform> ().Select (t => t.name)));
		Assert.Equal (0f, player.position.z);
		Assert.True (On ("Info2"));
		Assert.False (On ("Info1"));
		Assert.False (Of<Image> ("MobileJoystick").enabled);
		Assert.Equal ("", TextOf ("Timer"));
		Run ("hideInfoDialog", "wait 1");
		Assert.False (On ("InfoDialog"));
		Assert.True (Of<Image> ("MobileJoystick").enabled);
		Assert.Equal ("02:59", TextOf ("Timer"));
		Assert.True (Of<AudioSource> ("scream").isPlaying);
	}

	/// <summary>
	/// "wait 164.5" runs 9870 frames after the dialog closes. The timer is red at 00:15 and fails
	/// the level at 00:00. Seven later building hits neither complete the level nor unlock a new
	/// one.
	/// </summary>
	[Fact]
	public void TimerTurnsRedThenFailsTheLevelAtZero ()
	{
		Play (2, "hideInfoDialog", "wait 164.5");
		Assert.Equal ("00:15", TextOf ("Timer"));
		Assert.Equal (Color.red, Of<Text> ("Timer").color);
		Assert.False (On ("LevelFail"));
		Run ("wait 15");
		Assert.Equal ("00:00", TextOf ("Timer"));
		Assert.True (On ("LevelFail"));
		Assert.True (Of<Camera> ("FrontCamera").enabled);
		Assert.True (Of<AudioSource> ("gameplay_level_fail").isPlaying);
		Assert.Equal (1, Written ("ad: AdMob interstitial"));
		Run (Enumerable.Range (1, 7).Select (i => "hit Building" + i).ToArray ());
		Assert.False (On ("LevelComplete"));
		Assert.Equal (1, Preferences.Instance.Level);
	}

	/// <summary>
	/// The second hit on Building1 pays nothing, so Building1, Car1 and Hurdle1 give 3 × 30 = 90 on
	/// screen, and 100 + 90 = 190 saved. The 90 frames of "wait 1.5" let the delayed destroys run.
	/// </summary>
	[Fact]
	public void SmashingPaysThirtyCoinsAndRemovesWhatWasHit ()
	{
		PlayerPrefs.SetInt ("TotalCoins", 100);
		Play (2, "hit Building1", "hit Building1", "hit Car1", "hit Hurdle1");
		Assert.Equal ("90", TextOf ("CoinsVal"));
		Assert.Equal (190, PlayerPrefs.GetInt ("TotalCoins"));
		Assert.Equal ("splineMove paused", Of<SWS.splineMove> ("Car1").ToString ());
		Run ("wait 1.5");
		Assert.False (Exists ("Building1"));
		Assert.False (Exists ("Car1"));
		Assert.True (Exists ("Building2"));
	}

	/// <summary>
	/// Six buildings pay 180, below level 1's target of 200. The seventh makes 210 and completes
	/// the level, and the screen shows the saved 10 + 210 = 220. The first Play, "nextLevel" and
	/// "replay" each load scene 2, which gives three lines.
	/// </summary>
	[Fact]
	public void ReachingTheTargetCompletesAndUnlocksTheNextLevel ()
	{
		PlayerPrefs.SetInt ("TotalCoins", 10);
		Play (2, Enumerable.Range (1, 6).Select (i => "hit Building" + i).ToArray ());
		Assert.False (On ("LevelComplete"));
		Run ("hit Building7");
		Assert.True (On ("LevelComplete"));
		Assert.Equal ("220", TextOf ("coinsValueonComplete"));
		Assert.Equal (2, Preferences.Instance.Level);
		Assert.True (On ("Next"));
		Run ("nextLevel");
		Assert.Equal (2, GameManager.Instance.CurrentLevel);
		Run ("replay", "menu");
		Assert.Equal (3, Written ("scene 2"));
		Assert.Equal (1, Written ("scene 0"));
	}

	/// <summary>
	/// Moving to (0, 0, 30) puts the player on ManB, so only ManB is eaten, for 50 coins. Police1
	/// at (30, 0, 30) and the truck at (-30, 0, 30) show their panels but add nothing, so the total
	/// stays 50. Each "wait 1.5" lets the bite end before the next attack.
	/// </summary>
	[Fact]
	public void AttackBitesAndEatsWhoIsInReach ()
	{
		Play (2, "hideInfoDialog", "put Player 0 0 30", "Attack");
		Assert.Equal ("Animation bite Once", Of<Animation> ("Dino1").ToString ());
		Assert.True (Of<Camera> ("FrontCamera").enabled);
		Assert.False (Of<Camera> ("MainCamera").enabled);
		Assert.True (On ("ManBPanel"));
		Assert.False (On ("ManAPanel"));
		Assert.Equal ("50", TextOf ("CoinsVal"));
		Assert.Equal (50, PlayerPrefs.GetInt ("TotalCoins"));
		Assert.False (Exists ("ManB"));
		Assert.True (Exists ("ManA"));
		Run ("wait 1.5");
		Assert.Equal ("Animation idle Loop", Of<Animation> ("Dino1").ToString ());
		Assert.True (Of<Camera> ("MainCamera").enabled);
		Assert.False (On ("ManBPanel"));
		Run ("put Player 30 0 30", "Attack");
		Assert.True (On ("PolicePanel"));
		Assert.False (Exists ("Police1"));
		Run ("wait 1.5", "put Player -30 0 30", "Attack");
		Assert.True (On ("ArmyPanel"));
		Assert.False (Exists ("ArmyTruck"));
		Assert.Equal (50, PlayerPrefs.GetInt ("TotalCoins"));
		Run ("wait 1.5", "put Player -30 0 0", "Attack");
		Assert.True (On ("ManCPanel"));
		Run ("wait 1.5", "put Player 0 0 -30", "Attack");
		Assert.True (On ("ManDPanel"));
		Assert.False (On ("ManAPanel"));
	}

	/// <summary>
	/// While paused, two seconds of frames leave the timer text unchanged. After "ResumeBtn" it
	/// moves again.
	/// </summary>
	[Fact]
	public void PauseFreezesTheLevelUntilResumed ()
	{
		Play (2, "hideInfoDialog", "pauseBtn");
		string time = TextOf ("Timer");
		Run ("wait 2");
		Assert.Equal (time, TextOf ("Timer"));
		Assert.True (On ("PausePanel"));
		Assert.False (Of<Image> ("joyBg").enabled);
		Assert.Equal (1, Written ("ad: AdMob interstitial"));
		Run ("ResumeBtn", "wait 2");
		Assert.NotEqual (time, TextOf ("Timer"));
		Assert.False (On ("PausePanel"));
		Assert.True (Of<Image> ("joyBg").enabled);
	}

	/// <summary>
	/// The first press turns the camera to y 20 over time, with about 10 reached after 0.75 s. The
	/// second press adds 40 more, reaching 60.
	/// </summary>
	[Fact]
	public void CameraButtonTurnsByAGrowingStep ()
	{
		Play (2, "cameraBtn", "wait 0.75");
		Assert.InRange (Program.Named ("MainCamera").transform.localEulerAngles.y, 9f, 11f);
		Run ("wait 1");
		Assert.Equal (20f, Program.Named ("MainCamera").transform.localEulerAngles.y);
		Run ("cameraBtn", "wait 2");
		Assert.Equal (60f, Program.Named ("MainCamera").transform.localEulerAngles.y);
	}

	[Fact]
	public void SceneStartRunsTimeAndAudioAgainAndClearsTheRunFlags ()
	{
		// These stale values are set beforehand so the test can show that loading the gameplay
		// scene resets each of them.
		Time.timeScale = 0;
		AudioListener.pause = true;
		GameManager.Instance.showAd = GameManager.Instance.death = GameManager.Instance.Start = true;
		GameManager.Instance.GameStatus = "over";
		Play (2);
		Assert.Equal (1f, Time.timeScale);
		Assert.False (AudioListener.pause);
		Assert.False (GameManager.Instance.showAd || GameManager.Instance.death || GameManager.Instance.Start);
		Assert.Null (GameManager.Instance.GameStatus);
	}

	[Fact]
	public void ControlRigEnablesItsControlsAndAnEventSystem ()
	{
		Play (2);
		Assert.True (On ("MobileJoystick"));
		Assert.True (On ("joyBg"));
		Assert.NotNull (Of<StandaloneInputModule> ("EventSystem"));
		// Only one object in the scene may hold an EventSystem.
		Assert.Single (PlayerLoop.objects, g => g.GetComponent<EventSystem> ());
	}

	/// <summary>
	/// One coin under the target leaves the level open, and reaching the target completes it.
	/// </summary>
	[Theory]
	[InlineData (1, 200, 180f)]
	[InlineData (6, 1200, 270f)]
	public void EachLevelHasItsCoinTargetAndTime (int level, int target, float time)
	{
		GameManager.Instance.CurrentLevel = level;
		Play (2);
		Assert.Equal (time, Of<GameLogic> ("GameLogic").LevelTime);
		GameManager.Instance.hurdlesMoney = target - 1;
		Run ("wait 0.1");
		Assert.False (On ("LevelComplete"));
		GameManager.Instance.hurdlesMoney = target;
		Run ("wait 0.1");
		Assert.True (On ("LevelComplete"));
	}

	/// <summary>
	/// Only a win at the highest unlocked level raises it: (3, 3) gives 4 and (2, 3) stays at 3.
	/// Level 6 stays 6, since nothing comes after it.
	/// </summary>
	[Theory]
	[InlineData (2, 3, 3)]
	[InlineData (3, 3, 4)]
	[InlineData (6, 6, 6)]
	public void OnlyBeatingTheHighestUnlockedLevelUnlocksTheNext (int level, int unlocked, int after)
	{
		Preferences.Instance.Level = unlocked;
		GameManager.Instance.CurrentLevel = level;
		Play (2);
		GameManager.Instance.hurdlesMoney = 5000;
		Run ("wait 0.1");
		Assert.True (On ("LevelComplete"));
		Assert.Equal (after, Preferences.Instance.Level);
	}

	/// <summary>
	/// 1199 coins is one short of the 1200 price, so nothing is bought. Two hits on Hurdle1 pay 30
	/// only once, for 1199 + 30 = 1229.
	/// </summary>
	[Fact]
	public void TooFewCoinsBuyNothingAndAHurdlePaysOnce ()
	{
		PlayerPrefs.SetInt ("TotalCoins", 1199);
		Play (3, "navNext", "buyButton");
		Assert.Equal (1199, PlayerPrefs.GetInt ("TotalCoins"));
		Assert.Equal (0, Preferences.Instance.Dinosour2);
		Assert.True (On ("Buy"));
		Play (2, "hit Hurdle1", "hit Hurdle1");
		Assert.Equal ("30", TextOf ("CoinsVal"));
		Assert.Equal (1229, PlayerPrefs.GetInt ("TotalCoins"));
	}

	/// <summary>
	/// At level 6, an attack made while paused eats nobody. After the win, "showLevelFail" and
	/// "nextLevel" change nothing, and Next stays hidden on the last level, so scene 2 loads only
	/// once.
	/// </summary>
	[Fact]
	public void PausedAndEndedLevelsIgnoreLateInput ()
	{
		GameManager.Instance.CurrentLevel = 6;
		Play (2, "hideInfoDialog", "put Player 0 0 30", "pauseBtn", "Attack", "wait 0.1");
		Assert.True (Exists ("ManB"));
		Assert.False (Of<Camera> ("FrontCamera").enabled);
		Run ("ResumeBtn");
		GameManager.Instance.hurdlesMoney = 1200;
		Run ("wait 0.1", "showLevelFail", "nextLevel", "wait 0.1");
		Assert.True (On ("LevelComplete"));
		Assert.False (On ("LevelFail"));
		Assert.False (On ("Next"));
		Assert.Equal (6, GameManager.Instance.CurrentLevel);
		Assert.Equal (1, Written ("scene 2"));
	}
}
