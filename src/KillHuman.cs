/*
 * Each frame during an attack, checks this object's distance to army objects, police objects and
 * the four ManA to ManD objects. The first target within range is destroyed, and a matching
 * overlay, blood particles, a death sound and a particle instance are shown. The static isCaught
 * flag blocks further hits until deactivePolice clears it 1.4 seconds later. The four civilian
 * targets also add 50 coins, and the running total is shown and saved as the Start coin total plus
 * GameManager.Instance.hurdlesMoney.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class KillHuman : MonoBehaviour {

	/// <summary>
	/// A target counts as hit when it is at most 10 units from this object, compared with
	/// Vector3.Distance.
	/// </summary>
	float targetDist = 10f;

	public GameObject Police;
	public GameObject ManA;
	public GameObject ManB;
	public GameObject ManC;
	public GameObject ManD;
	public GameObject Army;

	public GameObject blood;
	public Transform particle;

	float distArmy;
	float distPolice;
	float distManA;
	float distManB;
	float distManC;
	float distManD;

	/// <summary>
	/// Built from tag lookups at Start, so objects tagged Police or Army that appear later are
	/// never checked.
	/// </summary>
	List<GameObject> policeArr = new List<GameObject>();
	List<GameObject> armyArr = new List<GameObject>();
	GameObject[] tempPoliceArr;
	GameObject[] tempArmyArr;

	/// <summary>
	/// Static, so one hit by any KillHuman instance blocks hits from every instance until
	/// deactivePolice resets it.
	/// </summary>
	public static bool isCaught = false;

	/// <summary>
	/// Coin total read once at Start. It is the base for every save, and hurdlesMoney is added to
	/// it.
	/// </summary>
	int coins;

	// Use this for initialization
	void Start () {
		coins = PlayerPrefs.GetInt ("TotalCoins");

		tempPoliceArr = GameObject.FindGameObjectsWithTag ("Police");
		for(int i =0; i<tempPoliceArr.Length; i++){
			policeArr.Add (tempPoliceArr [i]);
		}
		Debug.Log ("police Count : " + policeArr.Count);
		tempArmyArr = GameObject.FindGameObjectsWithTag ("Army");
		for(int j =0; j<tempArmyArr.Length; j++){
			armyArr.Add (tempArmyArr [j]);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// All checks run only while attacking, not game over, not paused, and while
		// GameManager.Instance.isCaught is true. That flag is separate from the static isCaught
		// below.
		if (GameManager.Instance.isAttack && !GameManager.Instance.isGameOver && !GameManager.Instance.isPause && GameManager.Instance.isCaught) {
			for (int i = 0; i < armyArr.Count; i++) {
				GameObject tempObj = armyArr [i];
				distArmy = Vector3.Distance (this.transform.position, tempObj.transform.position);
				if (distArmy <= targetDist && !isCaught) {
					isCaught = true;
					armyArr.Remove (tempObj);
					// The army object's parent is destroyed, not the tagged object itself, so the
					// whole parent hierarchy goes.
					Destroy (tempObj.transform.parent.gameObject);
					// Army, Police and ManA to ManD are overlay objects that stay on until
					// deactivePolice hides them.
					Army.SetActive (true);

					blood.SetActive (true);

					blood.GetComponent<ParticleSystem> ().Play ();

					StartCoroutine (deactivePolice ());
					GameObject.Find ("gameplay_human_death").GetComponent<AudioSource> ().Play ();

					// Spawns a new particle instance at the Player's position with no rotation.
					// The instance is never removed here.
					Instantiate (particle, GameObject.FindWithTag ("Player").transform.position, Quaternion.Euler(Vector3.zero));
				}
			}

			Debug.Log ("police Count : " + policeArr.Count);
			for (int j = 0; j < policeArr.Count; j++) {
				GameObject tempObj = policeArr [j];
				distPolice = Vector3.Distance (this.transform.position, tempObj.transform.position);
				if (distPolice <= targetDist && !isCaught) {
					// Only a police hit clears the GameManager flag, so the gate above keeps all
					// checks off until that flag is set true again.
					GameManager.Instance.isCaught = false;
					isCaught = true;
					Debug.Log ("police caught : " + tempObj.transform.name);
					policeArr.Remove (tempObj);
					Destroy (tempObj.gameObject);
					Police.SetActive (true);
					blood.SetActive (true);

					blood.GetComponent<ParticleSystem> ().Play ();

					StartCoroutine (deactivePolice ());
					GameObject.Find ("gameplay_human_death2").GetComponent<AudioSource> ().Play ();
					Instantiate (particle, GameObject.FindWithTag ("Player").transform.position,  Quaternion.Euler(Vector3.zero));
				}
			}
			// Each civilian is looked up by name every frame. Once destroyed, Find returns null
			// and the block is skipped for good.
			if (GameObject.Find ("ManA")) {
				distManA = Vector3.Distance (this.transform.position, GameObject.Find ("ManA").transform.position);
				if (distManA <= targetDist && !isCaught) {
					isCaught = true;
					// The splineMove component is destroyed before the object itself.
					Destroy (GameObject.Find ("ManA").GetComponent<SWS.splineMove> ());
					Destroy (GameObject.Find ("ManA").gameObject);
					ManA.SetActive (true);
					// Each civilian is worth 50 coins. Army and police hits add nothing here.
					GameManager.Instance.hurdlesMoney +=50;
					GameObject.Find ("CoinsVal").GetComponent<Text>().text = "" + GameManager.Instance.hurdlesMoney;
					// Example: with 400 coins at Start and hurdlesMoney going from 30 to 80, the
					// saved total is 480.
					PlayerPrefs.SetInt ("TotalCoins", coins + GameManager.Instance.hurdlesMoney);
					blood.SetActive (true);
					blood.GetComponent<ParticleSystem> ().Play ();
					StartCoroutine (deactivePolice ());
					GameObject.Find ("gameplay_human_death").GetComponent<AudioSource> ().Play ();

					Instantiate (particle, GameObject.FindWithTag ("Player").transform.position,  Quaternion.Euler(Vector3.zero));
				}
			}

			if (GameObject.Find ("ManB")) {
				distManB = Vector3.Distance (this.transform.position, GameObject.Find ("ManB").transform.position);
				if (distManB <= targetDist && !isCaught) {
					isCaught = true;
					Destroy (GameObject.Find ("ManB").GetComponent<SWS.splineMove> ());
					Destroy (GameObject.Find ("ManB").gameObject);
					ManB.SetActive (true);
					GameManager.Instance.hurdlesMoney +=50;
					GameObject.Find ("CoinsVal").GetComponent<Text>().text = "" + GameManager.Instance.hurdlesMoney;
					PlayerPrefs.SetInt ("TotalCoins", coins + GameManager.Instance.hurdlesMoney);
					blood.SetActive (true);
					blood.GetComponent<ParticleSystem> ().Play ();
					StartCoroutine (deactivePolice ());
					GameObject.Find ("gameplay_human_death2").GetComponent<AudioSource> ().Play ();

					Instantiate (particle, GameObject.FindWithTag ("Player").transform.position,  Quaternion.Euler(Vector3.zero));
				}
			}

			if (GameObject.Find ("ManC")) {
				distManC = Vector3.Distance (this.transform.position, GameObject.Find ("ManC").transform.position);
				if (distManC <= targetDist && !isCaught) {
					isCaught = true;
					Destroy (GameObject.Find ("ManC").GetComponent<SWS.splineMove> ());
					Destroy (GameObject.Find ("ManC").gameObject);
					ManC.SetActive (true);
					GameManager.Instance.hurdlesMoney +=50;
					GameObject.Find ("CoinsVal").GetComponent<Text>().text = "" + GameManager.Instance.hurdlesMoney;
					PlayerPrefs.SetInt ("TotalCoins", coins + GameManager.Instance.hurdlesMoney);
					blood.SetActive (true);
					blood.GetComponent<ParticleSystem> ().Play ();
					StartCoroutine (deactivePolice ());
					GameObject.Find ("gameplay_human_death").GetComponent<AudioSource> ().Play ();

					Instantiate (particle, GameObject.FindWithTag ("Player").transform.position,  Quaternion.Euler(Vector3.zero));
				}
			}

			if (GameObject.Find ("ManD")) {
				distManD = Vector3.Distance (this.transform.position, GameObject.Find ("ManD").transform.position);
				if (distManD <= targetDist && !isCaught) {
					isCaught = true;
					Destroy (GameObject.Find ("ManD").GetComponent<SWS.splineMove> ());
					Destroy (GameObject.Find ("ManD").gameObject);
					ManD.SetActive (true);
					GameManager.Instance.hurdlesMoney +=50;
					GameObject.Find ("CoinsVal").GetComponent<Text>().text = "" + GameManager.Instance.hurdlesMoney;
					PlayerPrefs.SetInt ("TotalCoins", coins + GameManager.Instance.hurdlesMoney);
					blood.SetActive (true);
					blood.GetComponent<ParticleSystem> ().Play ();
					StartCoroutine (deactivePolice ());
					GameObject.Find ("gameplay_human_death2").GetComponent<AudioSource> ().Play ();

					Instantiate (particle, GameObject.FindWithTag ("Player").transform.position,  Quaternion.Euler(Vector3.zero));
				}
			}
					
		}
	}

	void OnTriggerStay (Collider col)
	{
			
	}

	/// <summary>
	/// After 1.4 seconds, refreshes the coin text and the saved total, stops and hides the blood,
	/// hides every overlay, and clears the static lock so a new hit can register.
	/// </summary>
	IEnumerator deactivePolice(){
		yield return new WaitForSeconds(1.4f);
		GameObject.Find ("CoinsVal").GetComponent<Text>().text = "" + GameManager.Instance.hurdlesMoney;
		PlayerPrefs.SetInt ("TotalCoins", coins + GameManager.Instance.hurdlesMoney);
		blood.GetComponent<ParticleSystem> ().Stop ();
		blood.SetActive (false);
		Police.SetActive (false);
		ManA.SetActive (false);
		ManB.SetActive (false);
		ManC.SetActive (false);
		ManD.SetActive (false);
		Army.SetActive (false);
		isCaught = false;
	}
}
