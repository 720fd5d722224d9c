/*
 * Drives the in-game HUD for one level. Each frame it copies score and life from App.Instance into
 * a label and a progress bar. Its public button handlers forward jump and fire to the player
 * object by SendMessage, toggle pause, reload the level or go to the menu, and open a share
 * intent. Start finds the player and main menu objects by name. It then either shows the first
 * tutorial panel after a delay or shows the start message. The three tutorial panels form a chain
 * in which each close handler hides its panel and shows the next.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class GameGUI : MonoBehaviour {
	
	public GameObject AppPrefab;
	public GameObject MainCamera;
	public GameObject Tutorial0;
	public GameObject Tutorial1;
	public GameObject Tutorial2;
	public GameObject oButtonJump;
	public GameObject oButtonTime;
	public GameObject oButtonPause;
	public UILabel Score;

	private GameObject oPlayer;
	private PlayerAI scriptPlayer;
	private Vector2 tempGravity;

	public GameObject GameOverWindow;
	public GameObject StartMessage;
	public UILabel SGWBestPlayerName;
	public UILabel SGWBestPlayerScore;
	public UIProgressBar LifeBar;

	private GameObject oMainMenu;

	public GameObject LevelPauseWindow;
	public GameObject GOWindow;

	void Awake(){
		// Awake runs before any Start, so the assigned camera object is destroyed before this
		// scene's other scripts begin their Start work.
		Destroy(MainCamera);
	}

	// Use this for initialization
	void Start () {
		//Find Player
		if (oPlayer == null) {
			// The scene must contain an active object named "Player" with a PlayerAI component;
			// otherwise oPlayer is null and the GetComponent call throws.
			oPlayer = GameObject.Find ("Player");
			scriptPlayer = oPlayer.GetComponent<PlayerAI>();
		}

		//Tutorials Enable
		if (App.Instance.Tutorials) {
			StartCoroutine(WaitTimeTutorial());
		}

		//Active in Game Start Message
		if( AppSocial.Instance.ActiveSocialAll && 
		   	!App.Instance.Tutorials
		   ) {
			// The start message needs social features on and tutorials off, so on a first run with
			// tutorials it never competes with Tutorial0.
			StartMessage.SetActive(true);
		}

		//Find MainMenu
		if (oMainMenu == null) {
			oMainMenu = GameObject.Find ("MainMenu");
		}


	}

	IEnumerator WaitTimeTutorial(){
		// Tutorial0 appears one second after Start rather than on the first frame.
		yield return new WaitForSeconds (1f);
		Tutorial0.SetActive (true);
	}


	void Update(){

		Score.text = App.Instance.PlayerScore + " ";
		// NGUI progress bars take a 0 to 1 fraction, so Life is expected in that range.
		LifeBar.value = App.Instance.Life;

	}

	//Jump Button in GUI
	public void ButtonJump(){
		// SendMessage calls JumpActive on every component of the player object, and Unity logs an
		// error if none defines it.
		oPlayer.SendMessage ("JumpActive");
	}

	//Fire Button in GUI
	public void ButtonFire(){
		oPlayer.SendMessage ("FireActive");
	}

	//Pause Button in Game GUI
	public void ButtonPause(){
		// Pause is read only after GamePause has run, so the window slides in or out to match the
		// state GamePause leaves behind.
		App.Instance.GamePause ();
		if (App.Instance.Pause) {
			LevelPauseWindow.gameObject.SendMessage ("StateWindow", true);
		} else {
			LevelPauseWindow.gameObject.SendMessage ("StateWindow", false);
		}
	}

	public void WindowGameOver(){
		App.Instance.GamePause ();
		GOWindow.SetActive (true);
	}

	//Call Back Button in Pause Window 
	public void ButtonPauseforBack(){
		// Unlike ButtonPause, this does not call GamePause; it only brings the window in line with
		// the current Pause flag.
		if (App.Instance.Pause) {
			LevelPauseWindow.gameObject.SendMessage ("StateWindow", true);
		} else {
			LevelPauseWindow.gameObject.SendMessage ("StateWindow", false);
		}
	}

	public void ButtonRepeat(){
		//Reload Current Level
		App.Instance.LoadLevel (App.Instance.cArenaScene);

		// The upper bound of the integer Random.Range is exclusive, so the result is 1 or 2. That
		// gives an ad a 50% chance, and only after more than two plays with banner ads enabled.
		int RandomBanner = Random.Range (1, 3);
		if (App.Instance.GamePlayCount > 2 && RandomBanner == 1 && App.Instance.GameBannerAds) 
		{
			AppAds.Instance.ShowAds ();
		}

	}

	public void ButtonShare(){
		string	ShareTitle = "My result:" + PlayerPrefs.GetInt ("Score") + " score. Cool Balls:Snowball https://play.google.com/store/apps/details?id=com.ZalleTra.CoolBallsSnowball";
		string	ShareTitleRu = "Мой результат:" + PlayerPrefs.GetInt ("Score") + " в игре Забавные Колобки: Снежки https://play.google.com/store/apps/details?id=com.ZalleTra.CoolBallsSnowball";

		// Each platform case builds both texts with its own store link. The language must be
		// exactly "English" or "Russian", otherwise no share intent opens; a platform outside
		// these three cases shares nothing.
		switch (App.Instance.SharePlatform) {
			case App.SocialSharePlatform.GooglePlay:
				ShareTitle = "My result:" + PlayerPrefs.GetInt ("Score") + " score. Cool Balls:Snowball https://play.google.com/store/apps/details?id=com.ZalleTra.CoolBallsSnowball";
				ShareTitleRu = "Мой результат:" + PlayerPrefs.GetInt ("Score") + " в игре Забавные Колобки: Снежки https://play.google.com/store/apps/details?id=com.ZalleTra.CoolBallsSnowball";
				if(Localization.language == "English"){
					AndroidSocialGate.StartShareIntent("Share", ShareTitle, string.Empty);
				}
				if(Localization.language == "Russian"){
					AndroidSocialGate.StartShareIntent("Расшарить", ShareTitleRu, string.Empty);
				}
				break;
			case App.SocialSharePlatform.Opera:
				ShareTitle = "My result:" + PlayerPrefs.GetInt ("Score") + " score. Cool Balls:Snowball http://apps.opera.com/cool_balls_snowball.html";
				ShareTitleRu = "Мой результат:" + PlayerPrefs.GetInt ("Score") + " в игре Забавные Колобки: Снежки http://apps.opera.com/cool_balls_snowball.html";
				if(Localization.language == "English"){
					AndroidSocialGate.StartShareIntent("Share", ShareTitle, string.Empty);
				}
				if(Localization.language == "Russian"){
					AndroidSocialGate.StartShareIntent("Расшарить", ShareTitleRu, string.Empty);
				}
				break;
			case App.SocialSharePlatform.SlideMe:
				ShareTitle = "My result:" + PlayerPrefs.GetInt ("Score") + " score. Cool Balls:Snowball http://slideme.org/application/cool-balls-snowball";
				ShareTitleRu = "Мой результат:" + PlayerPrefs.GetInt ("Score") + " в игре Забавные Колобки: Снежки http://slideme.org/application/cool-balls-snowball";
				if(Localization.language == "English"){
					AndroidSocialGate.StartShareIntent("Share", ShareTitle, string.Empty);
				}
				if(Localization.language == "Russian"){
					AndroidSocialGate.StartShareIntent("Расшарить", ShareTitleRu, string.Empty);
				}
				break;
		}


	}

	public void Tutorial0Close(){
		// Only the first close writes the "Tutorial" preference; later closes just clear the
		// in-memory flag.
		PlayerPrefs.SetInt ("Tutorial", 0);
		App.Instance.Tutorials = false;
		Tutorial0.SetActive (false);
		Tutorial1.SetActive (true);
	}

	public void Tutorial1Close(){
		App.Instance.Tutorials = false;
		Tutorial1.SetActive (false);
		Tutorial2.SetActive (true);
	}

	public void Tutorial2Close(){
		App.Instance.Tutorials = false;
		Tutorial2.SetActive (false);
	}

	public void LoadLevelMenu(){

		// This is the same 50% ad roll as ButtonRepeat, but here the ad is requested before the
		// menu loads rather than after the level load call.
		int RandomBanner = Random.Range (1, 3);
		if (App.Instance.GamePlayCount > 2 && RandomBanner == 1 && App.Instance.GameBannerAds) 
		{
			AppAds.Instance.ShowAds ();
		}

		App.Instance.LoadMainMenu ();
	}

	public void WindowVictory(){
	}

	public void WindowWorse(){
	}

	public void StartMessageClose(){
		StartMessage.SetActive (false);
	}

}
