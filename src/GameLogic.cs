/*
 * Runs one gameplay session. Start keeps only the selected character, enables level1, places the
 * player, opens the level's info dialog, sets the coin target and time limit from
 * GameManager.CurrentLevel, and starts a once-per-second timer. The timer counts only after
 * hideInfoDialog sets isTimeStart. Update shows level complete when the run money from Buildings
 * and CarPoint reaches the target, and the timer reaching zero shows level fail. Buttons pause,
 * resume, replay, advance or leave by reloading scenes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SWS;
using UnityEngine.Advertisements;




public class GameLogic : MonoBehaviour {

	public GameObject pauseObj;
	public GameObject helpObj;
	public GameObject levelComplete;
	public GameObject levelFail;
	public GameObject infoDialog;
	public GameObject player1;
	public GameObject level1;
	public GameObject level2;
	public GameObject level3;
	public GameObject level4;

	private GameObject player;
	private float angle;

	bool increaseAngle = true;
	bool isStart=false;


	int targetcoins;
	bool isonce;
	public float LevelTime;
   	bool isTimeStart=false;

	// Use this for initialization
	void Start () {


		GameManager.Instance.selectedPlayer=1;

		// Zeroed before any hit can land, because Update compares this value with targetcoins.
		GameManager.Instance.hurdlesMoney = 0;
		targetcoins = 0;
		isTimeStart = false;
		player1.SetActive (false);


		pauseObj.SetActive (false);
		helpObj.SetActive (false);
		levelComplete.SetActive (false);
		levelFail.SetActive (false);


		GameManager.Instance.resetValues ();

		player = player1;
		player.SetActive (true);
		// Expects at least three character children. Destroy is deferred to the end of the frame,
		// so GetChild indices stay valid during the loop.
		for (int i = 0; i < 3; i++) {
		if (i == GameManager.Instance.CHaracterSelected) {
			player.transform.GetChild (GameManager.Instance.CHaracterSelected).gameObject.SetActive (true);
		
		} else {
				Destroy (player.transform.GetChild (i).gameObject);
		}
		}


		level1.SetActive (true);


		//reset player to level start position
		GameObject.FindWithTag ("Player").transform.position = GameObject.Find("level1Pos").transform.position;

		showHelpScreen ();
		levelCoinsTarget ();

		// Ticks every second from now but does nothing until isTimeStart is set. Invoke runs on
		// scaled time, so a timeScale of 0 halts it.
		InvokeRepeating ("GameTimer", 0.0f, 1.0f);



	}

	/// <summary>
	/// Maps CurrentLevel 1–6 to a coin target of 200 per level and a limit of 180 seconds, or 270
	/// for level 6. Any other level leaves targetcoins at 0, which makes Update report completion
	/// on its first frame.
	/// </summary>
	void levelCoinsTarget(){

		if (GameManager.Instance.CurrentLevel == 1) {
			targetcoins = 200;
			LevelTime = 180f;
		}
		if (GameManager.Instance.CurrentLevel == 2) {
			targetcoins = 400;
			LevelTime = 180f;
		}
		if (GameManager.Instance.CurrentLevel == 3) {
			targetcoins = 600;
			LevelTime = 180f;
		}
		if (GameManager.Instance.CurrentLevel == 4) {
			targetcoins = 800;
			LevelTime = 180f;
		}

		if (GameManager.Instance.CurrentLevel == 5) {
			targetcoins = 1000;
			LevelTime = 180f;
		}
		if (GameManager.Instance.CurrentLevel == 6) {
			targetcoins = 1200;
			LevelTime = 270f;
		}



	}

	// Update is called once per frame
	void Update () {
		
		// The isonce latch shows completion only once. For example, on level 2 the fourteenth
		// 30-coin hit (420) passes the 400 target.
		if (GameManager.Instance.hurdlesMoney >= targetcoins && !isonce) {
			isonce = true;

			showLevelComplete ();
		}

		if (Input.GetKeyDown (KeyCode.B)) {
				Debug.Log("b press");
		}
	}

	/// <summary>
	/// Increments Preferences.Instance.Level only when it equals the level just played and that
	/// level is below 6, so replaying a lower level or level 6 changes nothing.
	/// </summary>
	void updateLevel(){

		if(GameManager.Instance.CurrentLevel==Preferences.Instance.Level && GameManager.Instance.CurrentLevel < 6){

			Preferences.Instance.Level ++;

		}


	}


	#region Button Sounds
	void buttonSound(){

		GameObject.Find ("mainmenu_button_click").GetComponent<AudioSource> ().Play ();
	}

	/// <summary>
	/// Counts LevelTime down by one per call and shows it as mm:ss. It turns red from 15 down to 1
	/// and fails the level on the tick it reaches exactly 0. For example, 180 shows 02:59 on the
	/// first tick after the dialog closes.
	/// </summary>
	void GameTimer(){

		if (isTimeStart) {

			if (LevelTime >= 0)
				LevelTime--;

				int minutes = (int)LevelTime / 60;
				int seconds = (int)LevelTime % 60;
					GameObject.Find ("Timer").GetComponent<Text>().text = string.Format ("{0:00}:{1:00}", minutes, seconds);
					//change timer color if 15 seconds or less
					if (LevelTime <= 15 && LevelTime > 0.0f) {
						GameObject.Find ("Timer").GetComponent<Text> ().color = Color.red;
					} else if (LevelTime == 0.0f) {
						isTimeStart = false;
						GameManager.Instance.isGameComplete = false;
						showLevelFail ();
					}
		}
	}
	#endregion



	#region Camera Rotation
	/// <summary>
	/// Each press changes angle by 20 and rotates the camera to its current y plus angle, so
	/// successive turns grow larger. The angle climbs to 340, stays there for one more press while
	/// the direction flips, then falls to -340 and flips back.
	/// </summary>
	public void cameraBtn(){
		if (increaseAngle) {

			if (angle <= 320) {

				angle += 20;
				
			} else {
				increaseAngle = false;
			}

				
			iTween.RotateTo (GameObject.FindWithTag ("MainCamera"), iTween.Hash ("y", 
				(GameObject.FindWithTag ("MainCamera").transform.localEulerAngles.y + angle),
				"time", 1.5f,
				"easetype", iTween.EaseType.linear));

		
	
		} else {

			if (angle >= -320) {

				angle -= 20;

			} else {
				increaseAngle = true;
			}


			
			iTween.RotateTo (GameObject.FindWithTag ("MainCamera"), iTween.Hash ("y",
				(GameObject.FindWithTag ("MainCamera").transform.localEulerAngles.y + angle),
				"time", 1.5f,
				"easetype", iTween.EaseType.linear
			));
		}
			
		buttonSound ();

	}
	#endregion


	//Hides Level Information Dialog
	public void hideInfoDialog(){
		// Closing the dialog is what starts the countdown and re-enables the joystick that
		// showHelpScreen hid.
		isTimeStart = true;
		infoDialog.SetActive (false);
		GameObject.Find ("MobileJoystick").GetComponent<UnityEngine.UI.Image> ().enabled = true;
		GameObject.Find ("joyBg").GetComponent<UnityEngine.UI.Image> ().enabled = true;
		buttonSound ();
		GameObject.Find ("scream").GetComponent<AudioSource> ().Play ();
	}




	public void showInfoDialog(){
	}



	public void showHelpScreen(){

		GameObject.Find ("MobileJoystick").GetComponent<UnityEngine.UI.Image> ().enabled = false;
		GameObject.Find ("joyBg").GetComponent<UnityEngine.UI.Image> ().enabled = false;
		showHelp ();
	}

	void showHelp(){
		infoDialog.SetActive(true);
		// Child index is CurrentLevel-1, so level 1 uses child 0.
		infoDialog.transform.GetChild(GameManager.Instance.CurrentLevel-1).gameObject.SetActive(true);

	
	}

	public void stopHelp(){
	}
	#region Game Button Sounds
	/// <summary>
	/// A timeScale of 0 freezes physics, scaled waits and the GameTimer invoke until ResumeBtn sets
	/// it back to 1.
	/// </summary>
	public void pauseBtn(){
		GameManager.Instance.isPause = true;
		pauseObj.SetActive (true);
		Time.timeScale = 0;
		GameObject.Find ("MobileJoystick").GetComponent<UnityEngine.UI.Image> ().enabled = false;
		GameObject.Find ("joyBg").GetComponent<UnityEngine.UI.Image> ().enabled = false;
		buttonSound ();
		GameObject.Find ("scream").GetComponent<AudioSource> ().Stop ();

		AdManager.Instance.ShowAdMobInterstitial ();
	}

	public void ResumeBtn(){
		GameManager.Instance.isPause = false;
		pauseObj.SetActive (false);
		Time.timeScale = 1;
		GameObject.Find ("MobileJoystick").GetComponent<UnityEngine.UI.Image> ().enabled = true;
		GameObject.Find ("joyBg").GetComponent<UnityEngine.UI.Image> ().enabled = true;
		buttonSound ();
		GameObject.Find ("scream").GetComponent<AudioSource> ().Play ();
	}

	public void replay(){
		Time.timeScale = 1;
		GameManager.Instance.resetValues ();
		buttonSound ();
		Application.LoadLevel (Application.loadedLevel);
			AdManager.Instance.ShowAdMobInterstitial ();
	}

	public void nextLevel(){

		GameManager.Instance.resetValues ();
		// Stops CurrentLevel from passing 6; showLevelComplete also hides the Next button on level
		// 6.
		if (GameManager.Instance.CurrentLevel != 6) {
			GameManager.Instance.CurrentLevel++;
			buttonSound ();
			Application.LoadLevel (Application.loadedLevel);
	

		}
	}

	public void menu(){
		GameManager.Instance.resetValues ();
		buttonSound ();
		Application.LoadLevel(0);
			AdManager.Instance.ShowAdMobInterstitial ();
	}
	#endregion
	/// <summary>
	/// Refused while the game is over, paused or already attacking. resetToIdle clears isAttack
	/// after 1.2 seconds, swaps the cameras back and loops the idle animation.
	/// </summary>
	public void Attack(){
		if (!GameManager.Instance.isGameOver && !GameManager.Instance.isPause && !GameManager.Instance.isAttack) {
			GameManager.Instance.isAttack = true;
		GameObject.Find ("FrontCamera").GetComponent<Camera>().enabled=true;
		GameObject.FindWithTag ("MainCamera").GetComponent<Camera> ().enabled = false;
		GameManager.Instance.isCaught = true;
		player.transform.GetChild (0).gameObject.GetComponent<Animation> ().wrapMode = WrapMode.Once;
		player.transform.GetChild (0).gameObject.GetComponent<Animation> ().Play ("bite");
		StartCoroutine (resetToIdle ());
			}
	}

	IEnumerator resetToIdle(){
		yield return new WaitForSeconds (1.2f);
		GameObject.Find ("FrontCamera").GetComponent<Camera>().enabled=false;
		GameObject.FindWithTag ("MainCamera").GetComponent<Camera> ().enabled = true;
		GameManager.Instance.isCaught = false;
		GameManager.Instance.isAttack = false;
		player.transform.GetChild (0).gameObject.GetComponent<Animation> ().wrapMode = WrapMode.Loop;
		player.transform.GetChild (0).gameObject.GetComponent<Animation> ().Play ("idle");

	}

	/// <summary>
	/// Checks isGameOver and sets isGameComplete, while showLevelFail checks isGameComplete and
	/// sets isGameOver, so whichever outcome happens first blocks the other.
	/// </summary>
	public void showLevelComplete(){ 
		if (!GameManager.Instance.isGameOver) {
			updateLevel ();
			GameObject.Find ("MobileJoystick").GetComponent<UnityEngine.UI.Image> ().enabled = false;
			GameObject.Find ("joyBg").GetComponent<UnityEngine.UI.Image> ().enabled = false;
			levelComplete.SetActive (true);
			GameManager.Instance.isPause = true;
			GameManager.Instance.isGameComplete = true;
			GameObject.FindWithTag ("MainCamera").GetComponent<Camera> ().enabled = false;
			GameObject.Find ("coinsValueonComplete").GetComponent<UnityEngine.UI.Text> ().text = string.Empty + PlayerPrefs.GetInt ("TotalCoins");
			GameObject.Find ("scream").GetComponent<AudioSource> ().Stop ();
			if (GameManager.Instance.CurrentLevel == 6) {
				GameObject.Find ("Next").SetActive (false);
			}
			GameObject.Find ("MobileJoystick").GetComponent<UnityEngine.UI.Image> ().enabled = false;
			GameObject.Find ("joyBg").GetComponent<UnityEngine.UI.Image> ().enabled = false;

			GameObject.Find ("bgmusic").GetComponent<AudioSource> ().Stop ();
			GameObject.Find ("gameplay_level_complete").GetComponent<AudioSource> ().Play ();
			AdManager.Instance.ShowAdMobInterstitial();
		}

}
	public void showLevelFail(){
		if (!GameManager.Instance.isGameComplete) {
			GameObject.Find ("MobileJoystick").GetComponent<UnityEngine.UI.Image> ().enabled = false;
			GameObject.Find ("joyBg").GetComponent<UnityEngine.UI.Image> ().enabled = false;
			levelFail.SetActive (true);
			GameManager.Instance.isPause = true;
			GameManager.Instance.isGameOver = true;
			GameObject.Find ("FrontCamera").GetComponent<Camera> ().enabled = true;
			GameObject.FindWithTag ("MainCamera").GetComponent<Camera> ().enabled = false;
			GameObject.Find ("scream").GetComponent<AudioSource> ().Stop ();
			GameObject.Find ("MobileJoystick").GetComponent<UnityEngine.UI.Image> ().enabled = false;
			GameObject.Find ("joyBg").GetComponent<UnityEngine.UI.Image> ().enabled = false;
			GameObject.Find ("FillBar").GetComponent<UnityEngine.UI.Image> ().enabled = false;
			GameObject.Find ("gameplay_level_fail").GetComponent<AudioSource> ().Play ();
			AdManager.Instance.ShowAdMobInterstitial();
		}

}


}
