/*
 * Main menu logic. It resets the frame rate and time scale, shows the saved coin total and a
 * banner ad, opens an exit dialog on the Android back key, and wires buttons to scene loading,
 * quitting and external store and social pages.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

	[Header ("UI Panels")]

	public string game_identifier;

	public GameObject exitDiag;


	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 60;
		// A time scale of 1 makes the menu run at normal speed even if a previous scene left time
		// paused.
		Time.timeScale = 1;

		GameObject.Find ("coinsValueonComplete").GetComponent<Text>().text = "" +  PlayerPrefs.GetInt ("TotalCoins");
		AdManager.Instance.ShowAdMobBanner ();
	}
	
	// Update is called once per frame
	void Update () {

		// Held back key reopens the dialog every frame. noExitBtn only hides it.
		if(Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
		{
			exitDiag.SetActive(true);
		}
	}

	///<summary>
	///Exit Game && Not
	///</summary>
	public void yesExitBtn()
	{
		Application.Quit ();
	}

	public void noExitBtn()
	{
		exitDiag.SetActive (false);
	}

	///<summary>
	///UI Controll 
	///</summary>
	/// 
	public void PlayBtn(){
		// The Play button goes to scene 1, the level select scene.
		Application.LoadLevel (1);
	}



	///<summary>
	///UI Controll 
	///</summary>
	public void Exit(){
		Application.Quit ();
	}

	public void MoreFunBtn(){
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Games+Studio");
	}

	public void fbBtn(){
		Application.OpenURL ("https://www.facebook.com/examplegames/");
	}

	public void twitterBtn(){
		Application.OpenURL ("https://twitter.com/examplegames");
	}

	public void gpBtn(){
		Application.OpenURL ("https://plus.google.com/u/0/000000000000000000000");
	}

	public void RateUsBtn(){
		// Opens the store page for the app id set in game_identifier.
		Application.OpenURL ("https://play.google.com/store/apps/details?id="+game_identifier);
	}

}
