// Replaces the iTween tweening library: only Hash and a linear RotateTo, as GameLogic calls them.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	public static Hashtable Hash (params object[] args)
	{
		var hash = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2)
			hash [args [i]] = args [i + 1];
		return hash;
	}

	// Turns the target's local euler angles to the "x", "y" and "z" given over "time" seconds of scaled time.
	public static void RotateTo (GameObject target, Hashtable args)
	{
		Vector3 from = target.transform.localEulerAngles, to = from;
		if (args.Contains ("x")) to.x = Convert.ToSingle (args ["x"]);
		if (args.Contains ("y")) to.y = Convert.ToSingle (args ["y"]);
		if (args.Contains ("z")) to.z = Convert.ToSingle (args ["z"]);
		float time = args.Contains ("time") ? Convert.ToSingle (args ["time"]) : 1f;
		var tween = target.AddComponent<iTween> ();
		tween.StartCoroutine (tween.Rotate (target.transform, from, to, time));
	}

	IEnumerator Rotate (Transform target, Vector3 from, Vector3 to, float time)
	{
		for (float start = Time.time; Time.time < start + time;) {
			target.localEulerAngles = from + (to - from) * ((Time.time - start) / time);
			yield return null;
		}
		target.localEulerAngles = to;
		Destroy (this);
	}
}
