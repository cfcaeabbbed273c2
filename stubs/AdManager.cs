// Stands in for the AdMob ad service, not rebuilt: it shows no ad and writes which ad was asked for.
using UnityEngine;

public class AdManager
{
	static AdManager instance;

	public static AdManager Instance {
		get {
			if (instance == null) {
				instance = new AdManager ();
			}
			return instance;
		}
	}

	public void ShowAdMobBanner () { Debug.Log ("ad: AdMob banner"); }
	public void ShowAdMobInterstitial () { Debug.Log ("ad: AdMob interstitial"); }
}
