/*
 * On scene start, restores normal time scale and audio and clears GameManager's per-scene flags
 * and counters. GameManager is a plain static singleton that outlives scene loads, so without
 * this, status values from the previous scene would carry over. The dialog, SFX and level arrays
 * are only held here as inspector references.
 */
using UnityEngine;
using SWS;

using UnityEngine.UI;

public class GameControl : MonoBehaviour {
	
	[Header("Game Dialogues")]
	public GameObject LevelComplete;
	public GameObject LevelFailed;
	public GameObject FinalComplete;
	public GameObject GameOver;
	[Header("SFX Objects")]
	public GameObject LevelCompleteSFX;
	public GameObject LevelFailedSFX;
	public GameObject CountDownSFX;

	[Header("Game Levels")]
	public GameObject[] Levels;

	[Header("Level Objectives")]
	public int[] Objectives;
	[Header("Level Timers")]
	public float[] Timers;


	public GameObject next;
	public float LevelTime;


	// Use this for initialization
	void Start () {
		
		Time.timeScale = 1;
		AudioListener.pause = false;
		GameManager.Instance.GameStatus = null;
		GameManager.Instance.LevelUpdated = false;
		GameManager.Instance.reward = false;
		GameManager.Instance.showAd = false;
		GameManager.Instance.nextMsg = false;
		GameManager.Instance.Position = 0;
		GameManager.Instance.Start = false;
		GameManager.Instance.death = false;

	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
