/*
 * Runs the main menu screen. Start makes sure an App object exists, sets the sound buttons to
 * match the mute state, and shows or hides the rate prompt and social buttons according to the
 * platform. Each frame, Update refreshes the language markers, copies ten leaderboard names and
 * scores from AppSocial into labels, and advances a small state machine from Startup through
 * DisplayLogo to Menu. Button handlers wired in the inspector mostly set flags or toggle objects.
 * The start-game request is only acted on once Update reaches the Menu state.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour 
{
	#region BUTTON GAME
	public GameObject ButtonSoundOn;
	public GameObject ButtonSoundOff;
	public GameObject RateAgreeWindow;
	#endregion
	#region BUTTON TWEEN
	public UITweener LeadWindow;
	#endregion
	#region LEADERBOARD
	public GameObject ButtonGlobal;
	public GameObject ButtonFriends;
	public GameObject NameWindowBestAll;
	public GameObject NameWindowBestFriends;
	#endregion
	#region TopTenTable
	public GameObject PanelGlobal;
	public UILabel Name1;
	public UILabel Name2;
	public UILabel Name3;
	public UILabel Name4;
	public UILabel Name5;
	public UILabel Name6;
	public UILabel Name7;
	public UILabel Name8;
	public UILabel Name9;
	public UILabel Name10;
	public UILabel Score1;
	public UILabel Score2;
	public UILabel Score3;
	public UILabel Score4;
	public UILabel Score5;
	public UILabel Score6;
	public UILabel Score7;
	public UILabel Score8;
	public UILabel Score9;
	public UILabel Score10;
	public UILabel MyScorePlayerName;
	
	public GameObject MyScoreNameWindowAllUsers;
	public GameObject MyScoreNameWindowFriends;
	/// <summary>
	/// Selects which leaderboard Update copies into the table: 0 means global and 1 means friends.
	/// It defaults to 0. Any other value leaves the labels unchanged.
	/// </summary>
	private int ModeGoogleStatEnv;
	
	#region MyScoreGlobal
	public UILabel PlayerRank1;
	public UILabel PlayerRank2;
	public UILabel PlayerRank3;
	public UILabel PlayerRank4;
	public UILabel PlayerRank5;
	public UILabel PlayerRank6;
	public UILabel PlayerScore1;
	public UILabel PlayerScore2;
	public UILabel PlayerScore3;
	public UILabel PlayerScore4;
	public UILabel PlayerScore5;
	public UILabel PlayerScore6;
	public UILabel PlayerBest1;
	public UILabel PlayerBest2;
	public UILabel PlayerBest3;
	public UILabel PlayerBest4;
	public UILabel PlayerBest5;
	public UILabel PlayerBest6;
	#endregion
	#endregion Toptentable
	#region LANG
	public GameObject LangEngOn;
	public GameObject LangRusOn;
	#endregion
	#region BUTTON WEBSITE
	public GameObject ButtonLead;
	public GameObject ButtonShare;
	/// <summary>
	/// The app prefab.
	/// </summary>
	public GameObject AppPrefab;
	#endregion
	
	public GameObject MessageBuyObject;
	//Menu states.
	private enum EMainMenuState {Startup, DisplayLogo, Menu};
	private EMainMenuState StateId;
	
	int LevelCount = 1;
	
	//Menu buttons ids.
	private enum EMenuButtonId {None, Arena, Quit}
	/// <summary>
	/// Holds a pending button press until the Menu state consumes it. A press made during the logo
	/// is kept and acted on once the menu state is reached.
	/// </summary>
	private EMenuButtonId ButtonId;
	
	//Timer which controls when the start logo stops.
	private float LogoDisplayTimer;
	
	/// <summary>
	/// The Start Method.
	/// </summary>
	void Start () 
	{
		Debug.Log("MainMenu: Starting.");

		// Check required prefabs are present.
		if (GameObject.Find("App")==null)
		{
			Debug.Log("Creating temporary App");
			Instantiate(AppPrefab);
		}
		
		//Determine the menus starting state.
		StateId=EMainMenuState.Startup;
		ButtonId=EMenuButtonId.None;

		// Because SoundMute is a bool, exactly one of these two blocks runs. A muted game shows
		// the Off button.
		if (App.Instance.SoundMute==true)
		{
			ButtonSoundOn.SetActive (false);
			ButtonSoundOff.SetActive (true);
		}

		if (App.Instance.SoundMute==false)
		{
			ButtonSoundOn.SetActive (true);
			ButtonSoundOff.SetActive (false);
		}

		// On Google Play the rate prompt opens only when RateAgree is 2, and both prompt handlers
		// replace that value with 0 or 1. With no social platform, the leaderboard and share
		// buttons are hidden. Other platforms change nothing here.
		switch(App.Instance.Platform)
		{
		case  App.SocialPlatform.GooglePlay:
			if (App.Instance.RateAgree==2)
			{
				RateAgreeWindow.SetActive (true);
			}
			break;
		case  App.SocialPlatform.None:
			ButtonLead.SetActive(false);
			ButtonShare.SetActive (false);

			break;
		}
	}
	
	/// <summary>
	/// The Update Method.
	/// </summary>
	void Update () 
	{
		// The names must match exactly. Any other language leaves both markers as they were.
		if (Localization.language == "English")
		{
			LangEngOn.SetActive (true);
			LangRusOn.SetActive (false);
		}
		
		if (Localization.language == "Russian")
		{
			LangEngOn.SetActive (false);
			LangRusOn.SetActive (true);
		}


		switch(App.Instance.Platform)
		{
		case  App.SocialPlatform.GooglePlay:
			// These lines run every frame and read indexes 0 to 9, so both AppSocial arrays must
			// have at least ten entries. Concatenating with "" turns each score into its label
			// text.
			if ( ModeGoogleStatEnv == 0 )
			{
				Name1.text=AppSocial.Instance.TopPlayerNameGlobal[0];
				Name2.text=AppSocial.Instance.TopPlayerNameGlobal[1];
				Name3.text=AppSocial.Instance.TopPlayerNameGlobal[2];
				Name4.text=AppSocial.Instance.TopPlayerNameGlobal[3];
				Name5.text=AppSocial.Instance.TopPlayerNameGlobal[4];
				Name6.text=AppSocial.Instance.TopPlayerNameGlobal[5];
				Name7.text=AppSocial.Instance.TopPlayerNameGlobal[6];
				Name8.text=AppSocial.Instance.TopPlayerNameGlobal[7];
				Name9.text=AppSocial.Instance.TopPlayerNameGlobal[8];
				Name10.text=AppSocial.Instance.TopPlayerNameGlobal[9];
				
				Score1.text=AppSocial.Instance.TopPlayerScoreGlobal[0]+"";
				Score2.text=AppSocial.Instance.TopPlayerScoreGlobal[1]+"";
				Score3.text=AppSocial.Instance.TopPlayerScoreGlobal[2]+"";
				Score4.text=AppSocial.Instance.TopPlayerScoreGlobal[3]+"";
				Score5.text=AppSocial.Instance.TopPlayerScoreGlobal[4]+"";
				Score6.text=AppSocial.Instance.TopPlayerScoreGlobal[5]+"";
				Score7.text=AppSocial.Instance.TopPlayerScoreGlobal[6]+"";
				Score8.text=AppSocial.Instance.TopPlayerScoreGlobal[7]+"";
				Score9.text=AppSocial.Instance.TopPlayerScoreGlobal[8]+"";
				Score10.text=AppSocial.Instance.TopPlayerScoreGlobal[9]+"";
			}
			
			if (ModeGoogleStatEnv == 1 )
			{
				Name1.text=AppSocial.Instance.TopPlayerNameFriends[0];
				Name2.text=AppSocial.Instance.TopPlayerNameFriends[1];
				Name3.text=AppSocial.Instance.TopPlayerNameFriends[2];
				Name4.text=AppSocial.Instance.TopPlayerNameFriends[3];
				Name5.text=AppSocial.Instance.TopPlayerNameFriends[4];
				Name6.text=AppSocial.Instance.TopPlayerNameFriends[5];
				Name7.text=AppSocial.Instance.TopPlayerNameFriends[6];
				Name8.text=AppSocial.Instance.TopPlayerNameFriends[7];
				Name9.text=AppSocial.Instance.TopPlayerNameFriends[8];
				Name10.text=AppSocial.Instance.TopPlayerNameFriends[9];
				
				Score1.text=AppSocial.Instance.TopPlayerScoreFriends[0]+"";
				Score2.text=AppSocial.Instance.TopPlayerScoreFriends[1]+"";
				Score3.text=AppSocial.Instance.TopPlayerScoreFriends[2]+"";
				Score4.text=AppSocial.Instance.TopPlayerScoreFriends[3]+"";
				Score5.text=AppSocial.Instance.TopPlayerScoreFriends[4]+"";
				Score6.text=AppSocial.Instance.TopPlayerScoreFriends[5]+"";
				Score7.text=AppSocial.Instance.TopPlayerScoreFriends[6]+"";
				Score8.text=AppSocial.Instance.TopPlayerScoreFriends[7]+"";
				Score9.text=AppSocial.Instance.TopPlayerScoreFriends[8]+"";
				Score10.text=AppSocial.Instance.TopPlayerScoreFriends[9]+"";
			}
			break;
		case  App.SocialPlatform.None:
			break;
		}
		// Startup runs for one frame and picks either the logo or the menu. The logo flag lives on
		// App, so coming back to this scene later skips straight to Menu.
		switch (StateId)
		{
		case EMainMenuState.Startup:
			Debug.Log("MainMenu: State: Startup.");
			//Only display the logo once per session.
			if (App.Instance.DisplayedLogo==true)
			{				
				//Finish the startup state.
				StateId=EMainMenuState.Menu;				
			}
			else
			{
				//Start displaying the logo, next loop.
				App.Instance.DisplayedLogo=true;
				StateId=EMainMenuState.DisplayLogo;
				// Update subtracts Time.deltaTime each frame, so the logo stays about one second,
				// roughly 60 frames at 60 fps.
				LogoDisplayTimer=1.0f;				
			}
			break;
			
		case EMainMenuState.DisplayLogo:
			//Continue displaying the logo. 
			LogoDisplayTimer-=Time.deltaTime;
			if (LogoDisplayTimer<0.0f)
			{
				//We've now displayed for long enough.
				StateId=EMainMenuState.Menu;
			}
			break;
			
		case EMainMenuState.Menu:
			//Process user button input.
			if (ButtonId==EMenuButtonId.Arena)
			{
				Debug.Log("MainMenu: Arena Selected.");
				App.Instance.LoadLevel(App.Instance.cArenaScene);
			}
			else
			if (ButtonId==EMenuButtonId.Quit)
			{
				Debug.Log("MainMenu: Quit Selected.");
				App.Instance.Quit();
			}
			// Clearing the request makes one click act only once.
			ButtonId=EMenuButtonId.None;
			break;
			
		// Only an out-of-range enum value gets here. It restarts the state machine from Startup.
		default:
			Debug.LogError("Really shouldn't be here... illegal state id set.");
			StateId=EMainMenuState.Startup;
			break;
		}
	}
	
	#region Start Game
	// BUTTON Click event from inspector
	public void OnButtonStartGame() 
	{
		// Only records the request. The Menu state in Update loads the arena on a later frame.
		ButtonId=EMenuButtonId.Arena;
	}
	#endregion
	
	#region SOUND
	
	/// <summary>
	/// Pressing the On button mutes the game and swaps to the Off button, the same mapping Start
	/// uses for SoundMute true.
	/// </summary>
	public void OnButtonSoundOn() 
	{
		App.Instance.ManageMute (true);
		ButtonSoundOff.SetActive (true);
		ButtonSoundOn.SetActive (false);
		Debug.Log("MaiMenu: Sound");
	}
	
	public void OnButtonSoundOff() 
	{
		App.Instance.ManageMute (false);
		ButtonSoundOff.SetActive (false);
		ButtonSoundOn.SetActive (true);
		Debug.Log("MaiMenu: Sound");
	}
	#endregion
	
	#region BUTTON Google Play Rate Agree
	
	/// <summary>
	/// Accepting saves RateAgree 1 to PlayerPrefs, so later sessions skip the prompt, and starts
	/// social initialisation right away.
	/// </summary>
	public void OnButtonRateAgreeOk() 
	{
		App.Instance.RateAgree = 1;
		PlayerPrefs.SetInt ("RateAgree",1);
		RateAgreeWindow.SetActive (false);
		AppSocial.Instance.SocialIni ();
		Debug.Log("MaiMenu: Google Play OnButtonRateAgreeOk ");
	}
	
	/// <summary>
	/// Cancelling saves 0. OnButtonLead will show the prompt again because RateAgree is not 1.
	/// </summary>
	public void OnButtonRateAgreeCancel() 
	{
		App.Instance.RateAgree = 0;
		PlayerPrefs.SetInt ("RateAgree",0);
		RateAgreeWindow.SetActive (false);
		Debug.Log("MaiMenu: Google Play OnButtonRateAgreeCancel ");
	}
	#endregion
	
	#region Google Play Leaderboard
	/// <summary>
	/// Only an active social connection opens the leaderboard panel. Otherwise the click either
	/// asks for agreement again or, if the player already agreed, retries initialisation without
	/// opening the panel.
	/// </summary>
	public void OnButtonLead() 
	{
		if (AppSocial.Instance.ActiveSocialAll == true) 
		{
			LeadWindow.PlayForward ();
		}
		else
		if (App.Instance.RateAgree != 1) 
		{
			RateAgreeWindow.SetActive (true);
		}
		else
		{
			AppSocial.Instance.SocialIni();
		}

		Debug.Log("MaiMenu: Google Play Lead");
	}
	
	/// <summary>
	/// Playing the same tween backwards closes the panel.
	/// </summary>
	public void OnButtonLeadExit() 
	{
		LeadWindow.PlayReverse ();
	}
	
	/// <summary>
	/// The table labels switch to global data on the next Update.
	/// </summary>
	public void OnButtonGlobal() 
	{
		NameWindowBestAll.SetActive (true);
		NameWindowBestFriends.SetActive (false);
		ModeGoogleStatEnv = 0;
	}
	
	/// <summary>
	/// The table labels switch to friends data on the next Update.
	/// </summary>
	public void OnButtonFriends() 
	{
		NameWindowBestAll.SetActive (false);
		NameWindowBestFriends.SetActive (true);
		ModeGoogleStatEnv = 1;
	}
	#endregion
	
	#region Site
	public void OnButtonTwitter() 
	{	
		Application.OpenURL ("http://twitter.com/zalletra");	
	}
	public void OnButtonFacebook() 
	{	
		Application.OpenURL ("http://facebook.com/zalletra");	
		
	}
	public void OnButtonMySite() 
	{	
		Application.OpenURL ("http://www.zalletra.example");	
		
	}
	#endregion	
	
	#region Social
	/// <summary>
	/// The share text depends on both the share platform and the language. A language other than
	/// English or Russian, or any other platform, shares nothing.
	/// </summary>
	public void OnButtonShareIt() 
	{
		switch(App.Instance.SharePlatform)
		{
			//Google Play.
		case  App.SocialSharePlatform.GooglePlay:
			if (Localization.language == "English")
			{
				AndroidSocialGate.StartShareIntent("Share", "Cool Balls: Snowball https://play.google.com/store/apps/details?id=com.ZalleTra.CoolBallsSnowball", "");
			}
			
			if (Localization.language == "Russian")
			{
				AndroidSocialGate.StartShareIntent("Расшарить", "Прикольная игра! Забавные Колобки: Снежки https://play.google.com/store/apps/details?id=com.ZalleTra.CoolBallsSnowball", "");
			}						
			break;
			
			//Opera.
		case  App.SocialSharePlatform.Opera:
			if (Localization.language == "English")
			{
				AndroidSocialGate.StartShareIntent("Share", "Cool Balls: Snowball http://apps.opera.com/cool_balls_snowball.html", "");
			}
			
			if (Localization.language == "Russian")
			{
				AndroidSocialGate.StartShareIntent("Расшарить", "Прикольная игра! Забавные Колобки: Снежки http://apps.opera.com/cool_balls_snowball.html", "");
			}			
			break;
			
			//SlideMe.
		case  App.SocialSharePlatform.SlideMe:
			if (Localization.language == "English")
			{
				AndroidSocialGate.StartShareIntent("Share", "Cool Balls: Snowball http://slideme.org/application/cool-balls-snowball", "");
			}
			
			if (Localization.language == "Russian")
			{
				AndroidSocialGate.StartShareIntent("Расшарить", "Прикольная игра! Забавные Колобки: Снежки http://slideme.org/application/cool-balls-snowball", "");
			}						
			break;
		}
	}
	
	#endregion
	#region Leaderboard
	/// <summary>
	/// Opens the platform's own leaderboard screen through AppSocial, separate from the in-menu
	/// table.
	/// </summary>
	public void OnButtonLeaderTest() 
	{
		AppSocial.Instance.GPLeaderboardShow();
	}
	#endregion
	
	#region LangSwitch
	/// <summary>
	/// The language markers follow on the next Update.
	/// </summary>
	public void OnButtonLangEng() 
	{
		Localization.language = "English";
	}
	
	public void OnButtonLangRus() 
	{
		Localization.language = "Russian";
	}
	#endregion
	
	#region AdsDebug
	/// <summary>
	/// Triggers an ad directly through AppAds.
	/// </summary>
	public void ShowAdDebug()
	{
		AppAds.Instance.ShowAds();
	}
	#endregion
	
	/// <summary>
	/// Only shows the message object. Nothing in this class hides it again.
	/// </summary>
	public void MessageBuy()
	{
		MessageBuyObject.SetActive (true);
	}
	
}
