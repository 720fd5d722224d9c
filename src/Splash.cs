/*
 * Waits SplashTime seconds after Start, then has App load the main menu.
 */
using UnityEngine;
using System.Collections;

public class Splash : MonoBehaviour {
	public float SplashTime = 2;

	void Start() {
		StartCoroutine (WaitTime());
	}

	IEnumerator WaitTime() {
		yield return new WaitForSeconds (SplashTime);
		App.Instance.LoadMainMenu ();
	}
}
