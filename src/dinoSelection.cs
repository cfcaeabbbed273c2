/*
 * Character-select screen with three characters. count is the shown index from 0 to 2. Paging with
 * navBack and navNext swaps the visible group, sets GameManager.Instance.CHaracterSelected,
 * updates the price label and toggles Buy or Play. Buying checks the saved coin total, deducts the
 * price and marks the character unlocked in Preferences.
 */
using UnityEngine;
using UnityEngine.UI;

public class dinoSelection : MonoBehaviour
{

	public GameObject[] groupLevls;
	/// <summary>
	/// Current character index, kept between 0 and 2 by navBack and navNext.
	/// </summary>
	int count;

	int price;

	public GameObject buy;
	public GameObject play;
	// Use this for initialization
	void Start ()
	{
		groupLevls [0].SetActive (true);
		GameObject.Find ("CoinsVal").GetComponent<Text>().text = "" +  PlayerPrefs.GetInt ("TotalCoins");
		// count is 0 here, so the price shows 0. Buy and Play keep their scene state until the
		// first page change.
		priceFun (count);
		GameManager.Instance.CHaracterSelected = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	public void navBack ()
	{
		// At index 0 nothing changes, but the price and buttons are still refreshed.
		if (count == 1) {
			count = 0;
			GameManager.Instance.CHaracterSelected = 0;
			groupLevls [0].SetActive (true);
			groupLevls [1].SetActive (false);
			groupLevls [2].SetActive (false);
		} else if (count == 2) {
			count = 1;
			GameManager.Instance.CHaracterSelected = 1;
			groupLevls [0].SetActive (false);
			groupLevls [1].SetActive (true);
			groupLevls [2].SetActive (false);
		}
		priceFun (count);
		dinosourUnlockFun (count);
	}

	public void navNext ()
	{
		if (count == 0) {
			count = 1;
			GameManager.Instance.CHaracterSelected = 1;
			groupLevls [0].SetActive (false);
			groupLevls [1].SetActive (true);
			groupLevls [2].SetActive (false);
		} else if (count == 1) {
			count = 2;
			GameManager.Instance.CHaracterSelected = 2;
			groupLevls [0].SetActive (false);
			groupLevls [1].SetActive (false);
			groupLevls [2].SetActive (true);
		}
		priceFun (count);
		dinosourUnlockFun (count);
	}

	/// <summary>
	/// Fixed prices: character 0 is free, 1 costs 1200, 2 costs 2000. Any other index keeps the
	/// previous price.
	/// </summary>
	void priceFun (int k)
	{
		if (k == 0) {
			price = 0;
		} 
		if (k == 1) {
			price = 1200;
		} 
		if (k == 2) {
			price = 2000;
		}

		GameObject.Find ("Price").GetComponent<Text> ().text = "" + price;
	}

	public void buyButton ()
	{
		// A Preferences flag of 0 means locked. A purchase sets it to 2.
		if (count == 1 && Preferences.Instance.Dinosour2 == 0) {
			// With too few coins nothing happens. Example: 1500 coins buys character 1 and leaves
			// 300.
			if (PlayerPrefs.GetInt ("TotalCoins") >= 1200) {
				PlayerPrefs.SetInt ("TotalCoins",PlayerPrefs.GetInt ("TotalCoins") - 1200);
				GameObject.Find ("CoinsVal").GetComponent<Text>().text = "" + PlayerPrefs.GetInt ("TotalCoins");
				Preferences.Instance.Dinosour2 = 2;
				buy.SetActive (false);
				play.SetActive (true);
			}
		}
		if (count == 2 && Preferences.Instance.Dinosour3 == 0) {
			if (PlayerPrefs.GetInt ("TotalCoins") >= 2000) {
				PlayerPrefs.SetInt ("TotalCoins",PlayerPrefs.GetInt ("TotalCoins") - 2000);
				GameObject.Find ("CoinsVal").GetComponent<Text>().text = "" +  PlayerPrefs.GetInt ("TotalCoins");
				Preferences.Instance.Dinosour3 = 2;
				buy.SetActive (false);
				play.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Character 0 always shows Play. Characters 1 and 2 show Buy while their flag is 0 and Play
	/// otherwise.
	/// </summary>
	void dinosourUnlockFun (int k)
	{
		if (count == 0) {
			play.SetActive (true);
			buy.SetActive (false);
		}
		if (count == 1) {
			if (Preferences.Instance.Dinosour2 == 0) {
				buy.SetActive (true);
				play.SetActive (false);
			} else {
				play.SetActive (true);
				buy.SetActive (false);
			}
		}
		if (count == 2) {
			if (Preferences.Instance.Dinosour3 == 0) {
				buy.SetActive (true);
				play.SetActive (false);
			} else {
				play.SetActive (true);
				buy.SetActive (false);
			}
		}
	}

	///<summary>
	///Back Button click
	///</summary>
	///
	public void BackBtn(){
		HeyZapAdscCall.Instance.ShowHeyzapInterstitialAd ();
		// Goes back to scene 1 after requesting an interstitial ad.
		Application.LoadLevel (1);

	}

	public void PlayBtn(){
		// Loads scene 2. The chosen character travels only through
		// GameManager.Instance.CHaracterSelected.
		Application.LoadLevel (2);
	}
		

	public void GameQuit()
	{
		Application.Quit ();
	}
}
