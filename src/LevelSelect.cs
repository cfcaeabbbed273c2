/*
 * Level-select screen that locks level buttons past the unlocked level, pages between two button
 * groups, and starts gameplay. PlayLevel stores the chosen level in GameManager, shows the loading
 * screen and loads scene 3 asynchronously. Update then mirrors the load progress on FillBar.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelect : MonoBehaviour {

	[Header("Level Buttons")]
	public List<Button> LevelButtons = new List<Button>();
	public GameObject Load_Screen;
	public bool Locked;

	private AsyncOperation async;
	public Slider FillBar;
	public GameObject[] groupLevls;

	private void Start () {

		// The bar starts empty. Update fills it only after PlayLevel has set async.
		FillBar.value = 0;
		LevelStatus ();
		GameObject.Find ("coinsValueonComplete").GetComponent<Text>().text = "" +  PlayerPrefs.GetInt ("TotalCoins");
	}

	private void Update()
	{
		// GetKey is true on every frame the Android back key is held, and it returns to scene 0.
		if(Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
		{
			Application.LoadLevel (0);
		}
		if (async != null) {
			FillBar.value = async.progress;

			// Async scene-load progress stops at 0.9 until activation, so the bar is forced to
			// full at that point.
			if (async.progress >= 0.9f) {
				FillBar.value = 1;
			}
		}

	}

	private void LevelStatus()
	{
		for (int i = 0; i < LevelButtons.Count; ++i) {
			// When Locked, every button from index Preferences.Instance.Level onward is disabled.
			// Example: with Level 3, buttons 0 to 2 stay usable.
			if (i >= Preferences.Instance.Level && Locked) {
				LevelButtons [i].interactable = false;
			}
		}
	}

	public void PlayLevel(int level)
	{
		// The chosen level is passed on only through GameManager. The scene loaded is always scene
		// 3.
		GameManager.Instance.CurrentLevel = level;
		GameManager.Instance.SessionStatus = 1;
		Load_Screen.SetActive (true);
		StartCoroutine(LevelStart());
	}

	private IEnumerator LevelStart()
	{
		HeyZapAdscCall.Instance.ShowHeyzapInterstitialAd ();
		async = Application.LoadLevelAsync (3);
		Load_Screen.SetActive (true);
		yield return async;
	}

	public void navBack(){
		// Shows the first group of level buttons and hides the second. navNext does the reverse.
		groupLevls [0].SetActive (true);
		groupLevls [1].SetActive (false);
	}

	public void navNext(){
		groupLevls [0].SetActive (false);
		groupLevls [1].SetActive (true);
	}
	///<summary>
	///Back Button  
	///</summary>
	public void BackBtn()
	{
		HeyZapAdscCall.Instance.ShowHeyzapInterstitialAd ();
		Application.LoadLevel (0);
	}


	/// <summary>
	/// Games the quit button.
	/// </summary>
	public void GameQuit()
	{
		Application.Quit ();
	}
}
