/*
 * Keeps one persistent App object that runs scene changes, background music, the life meter and
 * the score. Awake registers the instance, seeds and reads PlayerPrefs, and, when started in the
 * "Application" scene, keeps itself and the ads and social objects across loads, loads "Splash"
 * and starts music. Update handles Escape, alternates the two music clips, and ends the round once
 * Life hits 0. ScorePlayer drains Life while LifeRegenerate refills it, and LoadLevel resets round
 * state on entering Level1.
 */
using UnityEngine;
using System.Collections;

public class App : MonoBehaviour { 
	public bool GameBannerAds;
	public bool DisplayedLogo;
	public GameObject AppAdsObject;
	public GameObject AppSocialObject;
	public GameObject MobFox;
	public bool SoundMute;
	public SocialPlatform Platform;
	public SocialSharePlatform SharePlatform = SocialSharePlatform.GooglePlay;
	
	/// <summary>
	/// Each Awake overwrites this, so the last App to wake becomes Instance; a second one only logs
	/// an error.
	/// </summary>
	private static App Singleton;

	public string CurrentScene;
	public bool Pause;
	public bool LevelComplete;
	public bool GameOver;
	public AudioClip BackroundMusic1;
	public AudioClip BackroundMusic2;
	public int PlayerScore;
	public int GamePlayCount;
	public bool Tutorials;
	
	private GameObject oGameGUI;
	private GameObject oMainMenu;
	private GameObject oPlayer;
	private PlayerAI scriptPlayer;
		
	public string cArenaScene = "Level1";
	public static string cMainMenuScene = "MainMenu";

	private int MusicTrack = 1;

	public int RateAgree = 2;
	/// <summary>
	/// A fraction from 0 to 1: ScorePlayer takes 0.05 per call and LifeRegenerate gives back 0.05
	/// every two seconds, both clamped to this range.
	/// </summary>
	public float Life = 1;
	
	public enum SocialPlatform {
		None,
		GooglePlay,
		WebPlayer,
	}
	
	public enum SocialSharePlatform {
		GooglePlay,
		Opera,
		SlideMe,
	}
	
	public static App Instance { 
		get {
			return Singleton;
		}
	}
	
	void Awake() {
		Debug.Log ("App: Awake.");

		if (Singleton != null) {
			Debug.LogError ("Multiple App Singletons exist!");
		}
		
		Singleton = this;	
		if (Application.loadedLevelName == "Application") {
			DontDestroyOnLoad (this.gameObject);
			DontDestroyOnLoad(AppAdsObject);
			DontDestroyOnLoad(AppSocialObject);
			
			Application.LoadLevel ("Splash");
			Debug.Log("App: Loading Splash ");
	
			audio.clip = BackroundMusic1;	
			audio.Play ();
		}

		// Defaults are written only when "RateAgree" is missing, so the other three keys keep
		// their saved values on later runs.
		if ( !PlayerPrefs.HasKey("RateAgree")) { 
			PlayerPrefs.SetInt("RateAgree", 2);
			PlayerPrefs.SetInt("Tutorial", 1);
			PlayerPrefs.SetInt("Score", 0);
			PlayerPrefs.SetInt("GamePlayCount", 0);
		} 

		RateAgree = PlayerPrefs.GetInt("RateAgree");
		GamePlayCount = PlayerPrefs.GetInt("GamePlayCount");

		if (PlayerPrefs.GetInt("Tutorial") == 1) { 
			Tutorials = true;
		} else { 
			Tutorials = false;
		}
	}

	void Start() {
		StartCoroutine (LifeRegenerate());
	}

	/// <summary>
	/// Restarts itself after each wait rather than looping. Example: 0.9 becomes 0.95, then 1.0 and
	/// stays there. WaitForSeconds uses scaled time, so regeneration stops while timeScale is 0.
	/// </summary>
	IEnumerator LifeRegenerate() {
		if (Life != 1) { 
			Life += 0.05f;
		}
		if (Life > 1) { 
			Life = 1;
		}
		yield return new WaitForSeconds (2);
		StartCoroutine (LifeRegenerate());
	}

	/// <summary>
	/// Shows ads and sends MessageBuy to the main menu before quitting, with a one-second wait in
	/// between.
	/// </summary>
	IEnumerator DelayedQuit() {
		if(oMainMenu == null) {			
			oMainMenu = GameObject.Find ("MainMenu");
		}	

		AppAds.Instance.ShowAds ();
			
		oMainMenu.SendMessage("MessageBuy");
		
		yield return new WaitForSeconds (1);		
		
		Application.Quit ();
	}
	
	void Update () {	
		if(Input.GetKeyDown(KeyCode.Escape)) {
			if(Application.loadedLevelName == "MainMenu") {
				StartCoroutine ("DelayedQuit");
			}	
			
			if(Application.loadedLevelName == "Level1") {
				if(oGameGUI == null) {			
					oGameGUI = GameObject.Find ("GameGUI");
				}	
			
				// The integer Range excludes its upper bound, so this yields 1 or 2. Ads show on
				// about half of exits, and only after the third play and when GameBannerAds is
				// set.
				int randomAds = Random.Range (1, 3);
				if (GamePlayCount > 2 && randomAds == 1) {
					if (GameBannerAds) { 
						AppAds.Instance.ShowAds ();
					}
				}
			
				LoadMainMenu ();
			}	
		}
		
		// play music through both tracks
		if(audio.isPlaying == false && MusicTrack == 1) {
			// MusicTrack records which clip was set last, so when playback stops the other clip is
			// started.
			audio.clip = BackroundMusic2;	
			audio.Play ();
			MusicTrack = 2;
		}
		if(audio.isPlaying == false && MusicTrack == 2) {
			audio.clip = BackroundMusic1;	
			audio.Play ();
			MusicTrack = 1;
		}

		// GameOver is set first so GameEnd runs once per round; LoadLevel clears it with Life when a round starts.
		if (Life == 0 && !GameOver) {
			GameOver = true;
			GameEnd ();
		}
	}

	/// <summary>
	/// Stores the score only if it beats the saved best, and pushes it to the leaderboard when
	/// social features are active. Then tells GameGUI to show the game-over window.
	/// </summary>
	private void GameEnd() {
		if(oGameGUI == null) {			
			oGameGUI = GameObject.Find ("GameGUI");
		}
		// save high score
		if ( PlayerScore > PlayerPrefs.GetInt ("Score")) {
			if(AppSocial.Instance.ActiveSocialAll) {
				AppSocial.Instance.GPLeaderBoardSaveScore();
			}
			PlayerPrefs.SetInt ("Score", PlayerScore);
		}
		oGameGUI.SendMessage("WindowGameOver");
	}
	
	public void Quit() {
		Debug.Log("App: Terminating.");
		Application.Quit ();		
	}
	
	public void LoadMainMenu() {
		RateAgree = PlayerPrefs.GetInt("RateAgree");

		Debug.Log("App: Loading MainMenu.");
		LoadLevel (cMainMenuScene);
	}

	/// <summary>
	/// Reloads CurrentScene after a delay but, unlike LoadLevel, resets no score, Life or flags.
	/// </summary>
	IEnumerator LoadLevelWaitTime(float WaitTime) {
		yield return new WaitForSeconds (WaitTime);
		Application.LoadLevel(CurrentScene);	
		
		Time.timeScale = 1f;
		Debug.Log("App: Loading Level " +  CurrentScene);		
	}
	
	/// <summary>
	/// Resetting timeScale to 1 undoes any pause left from GamePause. Only Level1 clears score,
	/// Life and flags and bumps the saved play count.
	/// </summary>
	public void LoadLevel(string level) {
		CurrentScene = level;
		
		if(CurrentScene == "Level1") {
			PlayerScore = 0;
			Life = 1;
			GamePlayCount ++;
			PlayerPrefs.SetInt("GamePlayCount", GamePlayCount);
			Pause = false;
			GameOver = false;
		}

		Application.LoadLevel(CurrentScene);	
		Time.timeScale = 1f;
		Debug.Log("App: Loading Level " +  CurrentScene);
	}	
	
	IEnumerator ResetLevelWaitTime(float WaitTime) {
		yield return new WaitForSeconds (WaitTime);
		Application.LoadLevel(CurrentScene);	
		
		Debug.Log("App: Restarting Level " +  CurrentScene);		
	}
	
	/// <summary>
	/// Finds and caches the Player on the first call. Each call toggles timeScale between 1 and 0,
	/// and pausing also saves a new best score.
	/// </summary>
	public void GamePause() {
		if(oPlayer == null) {			
			oPlayer = GameObject.Find ("Player");
			scriptPlayer = oPlayer.GetComponent <PlayerAI>();
		}

		if(Pause) {
			Time.timeScale = 1.0f;
			Pause = false;
			Debug.Log("App: pause = false");
		} else {
			Pause = true;
			Time.timeScale = 0f;
			Debug.Log("App: pause = true");

			// save high score
			if ( PlayerScore > PlayerPrefs.GetInt ("Score")) {
				if(AppSocial.Instance.ActiveSocialAll) {
					AppSocial.Instance.GPLeaderBoardSaveScore();
				}
				PlayerPrefs.SetInt ("Score", PlayerScore);
				Debug.Log("App: save score " +  AppSocial.Instance.ActiveSocialAll);
			}
		}
	}
	
	public void ManageMute(bool Mute) {
		if(Mute) {
			AudioListener.pause = true;
			SoundMute = true;
		}
	
		if(!Mute) {
			AudioListener.pause = false;
			SoundMute = false;
		}
	}
	
	/// <summary>
	/// Every call costs 0.05 Life whatever the sign of Score. The score is floored at 0, so 10 plus
	/// -15 gives 0.
	/// </summary>
	public void ScorePlayer (int Score) {
		PlayerScore = PlayerScore + Score;
		if (PlayerScore < 0 ) { 
			PlayerScore = 0;
		}
		if (Life != 0) { 
			Life -= 0.05f;
		}
		if (Life < 0 ) { 
			Life = 0;
		}
	}
}
