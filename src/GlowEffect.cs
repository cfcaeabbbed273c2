using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pulses this object's Image alpha up and down forever, 0.09 per 0.1 s step. From 0 it takes 12
/// steps (about 1.2 s) to pass 1.0 and turn round.
/// </summary>
public class GlowEffect : MonoBehaviour {

	private float alphaVal;

	// Use this for initialization
	void Start () {
		StartCoroutine(increaseAlpha());
	}

	// Update is called once per frame
	void Update () {

	}


	/// <summary>
	/// Increases the alpha.
	/// </summary>
	IEnumerator increaseAlpha(){
		yield return new WaitForSeconds(0.1f);
		if (alphaVal < 1.0f) {
			alphaVal += 0.09f;
			this.gameObject.GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, alphaVal); 
		} else {
			StopAllCoroutines ();
			// The yield below lets StopAllCoroutines end this run, so the increaseAlpha call after
			// the else is not reached and only the new chain keeps going.
			StartCoroutine (decreaseAlpha ());
			yield return new WaitForSeconds (0.001f);
		}
		StartCoroutine(increaseAlpha());
	}

	IEnumerator decreaseAlpha(){
		yield return new WaitForSeconds(0.1f);
		if (alphaVal > 0.0f) {
			alphaVal -= 0.09f;
			this.gameObject.GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, alphaVal); 
		} else {
			StopAllCoroutines ();
			StartCoroutine (increaseAlpha ());
			yield return new WaitForSeconds (0.001f);	
		}
		StartCoroutine(decreaseAlpha());
	}
}
