/*
 * When a Player collides with this object, the object drops under gravity, awards 30 coins once,
 * briefly shows a shared particle object at its position, and saves the new coin total. The total
 * coin count read at Start is the base, and GameManager.Instance.hurdlesMoney is added on top of
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HurdlePoint : MonoBehaviour {

	public Transform particle;

	/// <summary>
	/// Total coins read once at Start. Each save writes this base plus the current hurdlesMoney, so
	/// reward from earlier collisions is not counted twice.
	/// </summary>
	int coins;

	bool isonce = false;

	static int val;

	// Use this for initialization
	void Start () {
		coins = PlayerPrefs.GetInt ("TotalCoins");
	}
	void Update () {

	}


	void OnCollisionEnter(Collision col){
		if (this.gameObject.GetComponent<HurdlePoint> () && col.gameObject.tag == "Player"  && isonce == false) {
			// Set first so repeated or later contacts from the Player award nothing more.
			isonce = true;
			gameObject.GetComponent<Rigidbody> ().useGravity = true;
			val += 10;
			GameManager.Instance.hurdlesMoney += 30;
			StartCoroutine(playParticle());
			GameObject.Find ("CoinsVal").GetComponent<Text>().text = "" + GameManager.Instance.hurdlesMoney;
			// Example: with 500 coins at Start and hurdlesMoney at 0, two hurdles make
			// hurdlesMoney 60 and save 560.
			PlayerPrefs.SetInt ("TotalCoins", coins + GameManager.Instance.hurdlesMoney);
		}
	}

	/// <summary>
	/// Moves the one particle object to this hurdle, shows it for 0.3 seconds, then hides it.
	/// </summary>
	IEnumerator playParticle(){
		particle.gameObject.SetActive (true);
		particle.transform.position = this.gameObject.transform.position;
		yield return new WaitForSeconds (0.3f);
		particle.gameObject.SetActive (false);
	}
}
