// Stands in for the Heyzap ad service, not rebuilt: it shows no ad and writes which ad was asked for.
using UnityEngine;

public class HeyZapAdscCall
{
	static HeyZapAdscCall instance;

	public static HeyZapAdscCall Instance {
		get {
			if (instance == null) {
				instance = new HeyZapAdscCall ();
			}
			return instance;
		}
	}

	public void ShowHeyzapInterstitialAd () { Debug.Log ("ad: Heyzap interstitial"); }
}
