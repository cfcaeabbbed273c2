/*
 * Makes a car a breakable target that awards 30 to the shared GameManager run money when a
 * Player-tagged object hits it. The hit also refreshes the coin text and saved total, spawns a
 * broken car, plays the destruction sound unless it is already playing, and pauses any spline
 * movement. A coroutine shows the particle at the car for one second, hides it and then destroys
 * the car.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class CarPoint:MonoBehaviour
{
	public Transform particle;
	private static int val;
	public GameObject brokenCar;
	int coins;
	// Use this for initialization
	void Start ()
	{
		coins = PlayerPrefs.GetInt("TotalCoins");
	}

	// Update is called once per frame
	void Update ()
	{
		

	}





	void OnCollisionEnter(Collision col)
	{
		if (this.gameObject.GetComponent("CarPoint") && col.gameObject.tag == "Player")
		{
			// Removing the box collider and turning on gravity lets the car drop while the
			// one-second particle coroutine runs.
			Destroy(this.gameObject.GetComponent<BoxCollider>());
			this.gameObject.GetComponent<Rigidbody>().useGravity = true;

			val += 10;
			GameManager.Instance.hurdlesMoney+=30;
			StartCoroutine (playParticle());
			GameObject.Find("CoinsVal").GetComponent<UnityEngine.UI.Text>().text=string.Empty + GameManager.Instance.hurdlesMoney;

			Instantiate (brokenCar, new Vector3 (gameObject.transform.position.x,0.7f,gameObject.transform.position.z), Quaternion.identity);

			// Uses the same formula as buildings: coins read at Start plus the run's total, so
			// hits from both kinds of object add up. For example, 100 stored plus one car and one
			// building saves 160.
			PlayerPrefs.SetInt("TotalCoins",coins+ GameManager.Instance.hurdlesMoney);

			if (!GameObject.Find ("carDestruction").GetComponent<AudioSource> ().isPlaying) {
				GameObject.Find ("carDestruction").GetComponent<AudioSource> ().Play ();
			}
			if (this.gameObject.GetComponent<SWS.splineMove>())
			{
				this.gameObject.GetComponent<SWS.splineMove> ().Pause (0.0f);
			}



		}


	}

	IEnumerator playParticle(){
		particle.gameObject.SetActive (true);
		particle.transform.position = this.gameObject.transform.position;
		particle.GetComponent<ParticleSystem> ().Play ();
		yield return new WaitForSeconds (1.0f);
		particle.gameObject.SetActive (false);
		Destroy (this.gameObject);


	}
}//END OF CLASS
