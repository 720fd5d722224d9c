/*
 * Gives static access to the last-awoken instance, which shows interstitial ads through AdNetwork.
 */
using UnityEngine;
using System.Collections;

public class AppAds : MonoBehaviour {

	private static AppAds Singleton;

	public static AppAds Instance {
		get {
			return Singleton;
		}
	}

	void Awake() {
		Singleton = this;
	}

	public void ShowAds() {
		AdNetwork.ShowInterstitial ();
	}
}
