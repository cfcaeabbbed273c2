/*
 * Makes a building a one-time breakable obstacle. On its first collision with a Player-tagged
 * object it spawns the broken version, freezes its physics and adds 30 to the shared GameManager
 * run money. It then updates the coin text and the saved total, plays the crash sound and plays a
 * particle burst before destroying the building.
 */
using System.Collections;
using UnityEngine.Advertisements;
using UnityEngine;

public class Buildings : MonoBehaviour
{
	public Transform particle;
	private int val;
	int coins;
	/// <summary>
	/// Latches on the first Player hit, so repeated contacts during the destroy delay add no more
	/// money.
	/// </summary>
	bool isonce = false;

	public GameObject BrokenBuilding; 
	// Use this for initialization
	void Start ()
	{coins = PlayerPrefs.GetInt("TotalCoins");
		
		

	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	void OnCollisionEnter(Collision col)
	{
		if (this.gameObject.GetComponent("Buildings") && col.gameObject.tag == "Player" && isonce == false)
		{
			isonce = true;
			if (BrokenBuilding != null) {
				Instantiate (BrokenBuilding, new Vector3 (gameObject.transform.localPosition.x, -1.17f, gameObject.transform.localPosition.z), Quaternion.identity);
			}
			gameObject.GetComponent<Rigidbody>().isKinematic = true;
			GameManager.Instance.hurdlesMoney+=30;
			StartCoroutine (playParticle());
			GameObject.Find ("CoinsVal").GetComponent<UnityEngine.UI.Text> ().text = string.Empty + GameManager.Instance.hurdlesMoney;
			// The saved total is the coins read at Start plus the whole run's money, so each hit
			// overwrites the stored value. For example, 500 stored and two hits of 30 saves 560,
			// not 590.
			PlayerPrefs.SetInt("TotalCoins",coins+ GameManager.Instance.hurdlesMoney);

			if (!GameObject.Find ("carCrash").GetComponent<AudioSource> ().isPlaying) {
				GameObject.Find ("carCrash").GetComponent<AudioSource> ().Play ();
			}
			

			
		}
	}

	IEnumerator playParticle(){
		particle.GetComponent<ParticleSystem> ().Play ();
		particle.transform.position = new Vector3 (gameObject.transform.position.x, 0f, gameObject.transform.position.z);
		yield return new WaitForSeconds (0.3f);
		// The object goes 1.3 seconds after the hit: the 0.3 second wait plus the 1 second destroy
		// delay.
		Destroy (this.gameObject,1f);
	}



} //end of class
