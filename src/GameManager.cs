/*
 * Holds game-wide state in a lazily created singleton that is not a MonoBehaviour, so its fields
 * survive scene loads for the life of the process. Gameplay scripts read and write the fields
 * directly. resetValues clears only the outcome flags and unit counters, leaving level, character
 * and money as they are.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Advertisements.Android;
public class GameManager
{

	static GameManager instance;
	//levels...
	public int CurrentLevel = 1;
	//index for selecting player..
	public int CHaracterSelected;

	//Store session...
	public int selectedPlayer=2;
	public int Horse=3;
	public int SessionStatus;

	//Store Game Status
	public string GameStatus;

	//Level Information..
	public float CurrentTime;
	public int Objectives;

	public int hurdlesMoney;
	public int policeCount;
	public int armyCount;
	public int tankCount;



	public bool reward;
	public bool nextMsg;
	public bool LevelUpdated;
	public bool isFirstTime;
	public bool showAd;
	public bool death;
	public int Position;
	public bool Start;

	public int level1Reward=20;
	public int level2Reward=80;
	public int level3Reward=80;
	public int level4Reward=20;
	public int level5Reward=20;
	public int level6Reward=20;
	public bool isGameOver;
	public bool isGameComplete;
	public bool isCaught;
	public bool isPause;
	public bool isAttack;

	/// <summary>
	/// Private, so the only instance comes from Instance.
	/// </summary>
	GameManager() {
			
	}

	/// <summary>
	/// Creates the instance on first access and returns that same object on every later call.
	/// </summary>
	public static GameManager Instance {
		get {
			if (instance == null) {
				instance=new GameManager();
			}
			return instance;
		}
	}
	public void resetValues(){

		isGameOver = false;
		isGameComplete = false;
		isCaught = false;
		isPause = false;
		isAttack = false;
		Objectives = 0;
		policeCount = 0;
		armyCount = 0;
		tankCount = 0;

	}



}
