// Plays the game through the stand-in engine as a player would: one test for each thing the game
// offers, then the rules that those rest on. Each test starts from a fresh engine and empty PlayerPrefs.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GooglePlayGames;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new instance per test, so each test gets its own reset engine and log. Tests run
/// one at a time because Engine, PlayerPrefs, the console and the service counters are static.
/// </summary>
public class GameTests {
	readonly StringWriter log = new StringWriter();

	public GameTests() {
		Console.SetOut(log);
		Engine.Reset();
		Scenes.Register();
	}

	static void Boot() {
		// Load builds the bootstrap scene at once and runs Awake and OnEnable on it. Start waits
		// for the first frame or touch.
		Engine.Load("Application");
	}

	// Past the splash and the menu's logo.
	static void ToMenu() {
		Boot();
		// This runs 64 frames of 0.05 s. The menu itself arrives in frame 42.
		Engine.Run(3.2f);
	}

	static void StartGame() {
		ToMenu();
		Press("MainMenu", "OnButtonStartGame");
		// This runs four frames. A scene change shows in loadedLevelName only at the end of a
		// frame.
		Engine.Run(0.2f);
	}

	static void Press(string name, string method) {
		// An inactive or missing object makes this throw. A method that no script has only logs an
		// ERROR line and does not fail the test.
		GameObject.Find(name).SendMessage(method);
	}

	static GameObject Find(string name) {
		// Gives null for inactive, destroyed and prefab objects alike, so Assert.Null on a window
		// means it is hidden.
		return GameObject.Find(name);
	}

	static string Text(string name) {
		// Scenes' Fill gives each UILabel field its own child, named after the field.
		return Find(name).GetComponent<UILabel>().text;
	}

	static UITweener Tween(string name) {
		return Find(name).GetComponent<UITweener>();
	}

	// Waits for an enemy to throw the item.
	static GameObject Thrown(string name) {
		// Allows up to 60 runs of 10 frames. Despawned copies are inactive, so only an item in
		// flight is found, and null comes back if none appears.
		for (int i = 0; i < 60 && Find(name) == null; i++) {
			Engine.Run(0.5f);
		}
		return Find(name);
	}

	static GameObject Catch(string name) {
		GameObject item = Thrown(name);
		// Touch runs any pending Start, then sends OnTriggerEnter2D both ways, each side getting
		// the other's Collider2D.
		Engine.Touch(item, Find("Player"));
		return item;
	}

	int Logged(string text) {
		return Regex.Matches(log.ToString(), Regex.Escape(text)).Count;
	}

	[Fact]
	public void StartUpWritesTheDefaultsStartsMusicAndAnalyticsAndLeadsThroughTheSplashToTheMenu() {
		Boot();
		// These are checked before any frame has run, so the defaults are written from Awake or
		// OnEnable.
		Assert.Equal(2, PlayerPrefs.GetInt("RateAgree"));
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
		Assert.True(PlayerPrefs.HasKey("Score") && PlayerPrefs.HasKey("GamePlayCount"));
		Assert.True(App.Instance.Tutorials);
		// At clock 0 the track still has 20 s to run, and only Awake and OnEnable have run, so one
		// of them started it.
		Assert.True(Find("App").GetComponent<AudioSource>().isPlaying);
		Engine.Run(0.1f);
		Assert.Equal(1, Logged("Analytics: started"));
		Assert.Equal("Splash", Application.loadedLevelName);
		// With Splash loaded at the end of frame 1, its Start begins the 2 s wait in frame 2.
		// Frame lists due routines before StartAll, so it first counts the wait down in frame 3,
		// and 40 steps end it in frame 42, the last of these 2 + 40 frames.
		Engine.Run(2);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// LoadLevel destroys every root not marked by DontDestroyOnLoad, so these three survived
		// two loads as kept objects.
		Assert.NotNull(Find("App"));
		Assert.NotNull(Find("AppAds"));
		Assert.NotNull(Find("AppSocial"));
	}

	[Fact]
	public void ASecondRunKeepsItsPrefsAndSignsInWhenThePlayerAgreed() {
		PlayerPrefs.SetInt("RateAgree", 1);
		PlayerPrefs.SetInt("Tutorial", 0);
		Boot();
		Assert.False(App.Instance.Tutorials);
		Assert.False(PlayerPrefs.HasKey("Score"));
		// This stays false until the first frame, since AppSocial signs in from Start.
		Assert.False(AppSocial.Instance.ActiveSocialAll);
		Engine.Run(0.1f);
		Assert.True(AppSocial.Instance.ActiveSocialAll);
	}

	[Fact]
	public void TheLogoHoldsTheFirstStartOnlyOncePerRun() {
		Boot();
		// After 44 frames the menu is in, yet the press below still waits 10 frames later and has
		// gone through 20 frames after that.
		Engine.Run(2.2f);
		Press("MainMenu", "OnButtonStartGame");
		Engine.Run(0.5f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Engine.Run(1);
		Assert.Equal("Level1", Application.loadedLevelName);
		Press("GameGUI", "LoadLevelMenu");
		Engine.Run(0.1f);
		Press("MainMenu", "OnButtonStartGame");
		Engine.Run(0.1f);
		Assert.Equal("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void StartingAGameLoadsTheLevelAndTheEnemiesThrowInTurn() {
		StartGame();
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.NotNull(Find("GameGUI"));
		Assert.Equal(0, App.Instance.PlayerScore);
		Assert.Equal(1, App.Instance.Life);
		Assert.Equal(1, PlayerPrefs.GetInt("GamePlayCount"));
		Transform pool = Find("Main").transform;
		// Nothing is thrown yet. Spawn adds a clone under the pool only when no inactive copy of
		// that prefab exists, and nothing is caught here, so the child count equals the throws so
		// far.
		Assert.Empty(pool.Cast<Transform>());
		Engine.Run(2);
		Assert.Single(pool.Cast<Transform>());
		Engine.Run(3);
		Assert.Equal(3, pool.Cast<Transform>().Count());
		Engine.Run(15.5f);
		Assert.Equal(20, pool.Cast<Transform>().Count());
	}

	[Fact]
	public void CatchingItemsScoresWithItsPopupAndTheBorderTakesThemBackWithoutScoring() {
		StartGame();
		GameObject minus = Catch("ItemBonusMinus(Clone)");
		Assert.Equal(0, App.Instance.PlayerScore);
		Assert.False(minus.activeSelf);
		GameObject bonus = Catch("ItemBonus(Clone)");
		Assert.Equal(1, App.Instance.PlayerScore);
		Assert.Equal(1, Logged("HUDText: -1 red"));
		Assert.Equal(1, Logged("HUDText: 1 yellow"));
		Assert.False(bonus.activeSelf);
		Engine.Touch(Thrown("ItemBonus(Clone)"), Find("Border"));
		Assert.Equal(1, App.Instance.PlayerScore);
		Assert.Null(Find("ItemBonus(Clone)"));
		// A reused item builds its 5 and 10 popups again beside its own.
		for (int i = 0; i < 60 && !bonus.activeSelf; i++) {
			Engine.Run(0.5f);
		}
		Assert.Equal(3, Find("HudText").transform.Cast<Transform>().Count(t => t.GetComponent<UIFollowTarget>().target == bonus.transform));
		bonus.SendMessage("StartHudText");
		Assert.Equal(1, Logged("HUDText: 5 white"));
		Assert.Equal(1, Logged("HUDText: 10 yellow"));
	}

	[Fact]
	public void LifeRegeneratesUpToOneButNotWhilePaused() {
		StartGame();
		Catch("ItemBonusMinus(Clone)");
		// While paused, Time.timeScale is 0, so every frame's deltaTime is 0 and nothing counted
		// in it moves over these 80 frames.
		Press("GameGUI", "ButtonPause");
		Engine.Run(4);
		Assert.Equal(0.95f, App.Instance.Life, 3);
		Press("GameGUI", "ButtonPause");
		// 82 frames of play bring life back to exactly 1, no higher.
		Engine.Run(4.1f);
		Assert.Equal(1, App.Instance.Life);
	}

	[Fact]
	public void TheHudFollowsScoreAndLife() {
		StartGame();
		Catch("ItemBonus(Clone)");
		Engine.Run(0.05f);
		Assert.Equal("1 ", Text("Score"));
		Assert.Equal(0.95f, Find("LifeBar").GetComponent<UIProgressBar>().value, 3);
	}

	[Fact]
	public void TheLastLifeEndsTheGameOnceAndSubmitsTheNewBest() {
		ToMenu();
		// Agreeing signs in, so the final score reaches the leaderboard.
		Press("MainMenu", "OnButtonRateAgreeOk");
		Press("MainMenu", "OnButtonStartGame");
		Engine.Run(0.2f);
		GameObject item = Thrown("ItemBonus(Clone)");
		// In the other tests a catch takes 0.05 (from 1 to 0.95), so this catch ends the last
		// life.
		App.Instance.Life = 0.05f;
		Engine.Touch(item, Find("Player"));
		Assert.Equal(0, App.Instance.Life);
		Engine.Run(1);
		Assert.NotNull(Find("GOWindow"));
		Assert.True(App.Instance.Pause);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("Score"));
		// Alone on the board, the player is at index 0 of the list LoadTopTen reads, matched by
		// userName, which is "Player" unless PLAY_GAMES_PLAYER is set.
		Assert.Equal(1, AppSocial.Instance.PlayerRankGlobal);
		Assert.Equal("1", Text("RankCount"));
		Press("GameGUI", "LoadLevelMenu");
		Engine.Run(0.1f);
		// The count covers the whole test, so the line must appear just once, through a second of
		// frames after the end and the way back to the menu.
		Assert.Equal(1, Logged("App: pause"));
	}

	[Fact]
	public void ABestScoreIsSavedOnlyWhenHigher() {
		StartGame();
		PlayerPrefs.SetInt("Score", 5);
		Catch("ItemBonus(Clone)");
		Press("GameGUI", "ButtonPause");
		// Pause saves no best here, since 1 is lower than 5.
		Assert.Equal(5, PlayerPrefs.GetInt("Score"));
		Press("GameGUI", "ButtonPause");
		App.Instance.PlayerScore = 6;
		Press("GameGUI", "ButtonPause");
		Assert.Equal(6, PlayerPrefs.GetInt("Score"));
	}

	[Fact]
	public void PauseStopsTimeAndSlidesTheWindowWithTheSavedBestAndNoRank() {
		StartGame();
		Catch("ItemBonus(Clone)");
		Press("GameGUI", "ButtonPauseforBack");
		Assert.Equal("Reverse", Tween("LevelPauseWindow").direction);
		Press("GameGUI", "ButtonPause");
		Engine.Run(0.05f);
		Assert.True(App.Instance.Pause);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("Forward", Tween("LevelPauseWindow").direction);
		Assert.Equal("1", Text("ScoreCount"));
		// The rank shows "--" because RateAgree was never 1, so the game never signed in.
		Assert.Equal("--", Text("RankCount"));
		Press("GameGUI", "ButtonPauseforBack");
		// Back while paused leaves the window open; only the pause button closes it.
		Assert.Equal("Forward", Tween("LevelPauseWindow").direction);
		Press("GameGUI", "ButtonPause");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("Reverse", Tween("LevelPauseWindow").direction);
	}

	[Fact]
	public void ReplayAndLeavingLoadTheLevelOrTheMenuWithAnAdOneTimeInTwoAfterTwoGames() {
		StartGame();
		Press("GameGUI", "ButtonRepeat");
		Engine.Run(0.2f);
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.Equal(2, App.Instance.GamePlayCount);
		Press("GameGUI", "LoadLevelMenu");
		Engine.Run(0.1f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Press("MainMenu", "OnButtonStartGame");
		Engine.Run(0.2f);
		Engine.Press(KeyCode.Escape);
		Engine.Run(0.1f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(0, AdNetwork.Shown);
		Press("MainMenu", "OnButtonStartGame");
		Engine.Run(0.2f);
		foreach (Action leave in new Action[] {
			() => Press("GameGUI", "ButtonRepeat"),
			() => Press("GameGUI", "LoadLevelMenu"),
			() => Engine.Press(KeyCode.Escape) }) {
			int shown = AdNetwork.Shown;
			// Ten leaves of each kind. One that lands in the menu starts a new game, so each leave
			// begins in the level.
			for (int i = 0; i < 10; i++) {
				leave();
				Engine.Run(0.2f);
				if (Application.loadedLevelName == "MainMenu") {
					Press("MainMenu", "OnButtonStartGame");
					Engine.Run(0.2f);
				}
			}
			// Two to eight ads in ten leaves checks about one ad per two leaves, without fixing
			// which ones.
			Assert.InRange(AdNetwork.Shown - shown, 2, 8);
		}
	}

	[Fact]
	public void EscapeInTheMenuShowsAnAdAndTheBuyMessageThenQuits() {
		ToMenu();
		Engine.Press(KeyCode.Escape);
		Engine.Run(0.1f);
		Assert.Equal(1, AdNetwork.Shown);
		Assert.NotNull(Find("MessageBuyObject"));
		Assert.False(Engine.Quit);
		Engine.Run(1);
		Assert.True(Engine.Quit);
	}

	[Fact]
	public void TheFirstGameShowsTheTutorialsHeldByPauseAndLaterGamesTheStartMessage() {
		ToMenu();
		Press("MainMenu", "OnButtonRateAgreeOk");
		Press("MainMenu", "OnButtonStartGame");
		Engine.Run(0.2f);
		Assert.Null(Find("Tutorial0"));
		Engine.Run(1.1f);
		Assert.NotNull(Find("Tutorial0"));
		Press("GameGUI", "ButtonPause");
		// These are 200 paused frames. deltaTime, and each routine's wait with it, stays at 0
		// while paused, so anything timed that way holds.
		Engine.Run(10);
		Press("GameGUI", "ButtonPause");
		Assert.NotNull(Find("Tutorial0"));
		Engine.Run(5.2f);
		Assert.Null(Find("Tutorial0"));
		Assert.Equal(0, PlayerPrefs.GetInt("Tutorial"));
		Engine.Run(5.2f);
		Assert.Null(Find("Tutorial1"));
		Assert.NotNull(Find("Tutorial2"));
		Engine.Run(5.2f);
		Assert.Null(Find("Tutorial2"));
		Assert.Null(Find("StartMessage"));
		Press("GameGUI", "ButtonRepeat");
		Engine.Run(1.5f);
		Assert.Null(Find("Tutorial0"));
		Press("GameGUI", "StartMessageClose");
		Assert.Null(Find("StartMessage"));
	}

	[Fact]
	public void EachTutorialButtonClosesItsPanelAndOpensTheNext() {
		StartGame();
		Engine.Run(1.1f);
		Press("GameGUI", "Tutorial0Close");
		Assert.Equal(0, PlayerPrefs.GetInt("Tutorial"));
		Assert.NotNull(Find("Tutorial1"));
		Press("GameGUI", "Tutorial1Close");
		Assert.Null(Find("Tutorial1"));
		Assert.NotNull(Find("Tutorial2"));
		Press("GameGUI", "Tutorial2Close");
		Assert.Null(Find("Tutorial0"));
		Assert.Null(Find("Tutorial2"));
	}

	[Fact]
	public void TheSoundButtonsMuteAndSwapAndTheMenuOpensWithTheMatchingButton() {
		ToMenu();
		Press("MainMenu", "OnButtonSoundOn");
		Assert.True(AudioListener.pause);
		Assert.Null(Find("ButtonSoundOn"));
		Press("MainMenu", "OnButtonStartGame");
		Engine.Run(0.2f);
		Press("GameGUI", "LoadLevelMenu");
		Engine.Run(0.1f);
		// AudioListener.pause is static and untouched by scene loads, so the rebuilt menu still
		// sees the mute and shows the Off button.
		Assert.NotNull(Find("ButtonSoundOff"));
		Assert.Null(Find("ButtonSoundOn"));
		Press("MainMenu", "OnButtonSoundOff");
		Assert.False(AudioListener.pause);
		Assert.Null(Find("ButtonSoundOff"));
	}

	[Fact]
	public void TheMusicPlaysBothTracksInTurnAndHoldsWhileMuted() {
		Boot();
		AudioSource audio = Find("App").GetComponent<AudioSource>();
		// 398 frames reach 19.9 s of the 20 s first track, and the next four frames pass its end.
		Engine.Run(19.9f);
		Assert.Equal("BackroundMusic1", audio.clip.name);
		Engine.Run(0.2f);
		Assert.Equal("BackroundMusic2", audio.clip.name);
		App.Instance.ManageMute(true);
		// 31 s is more than the 30 s second track, so it can only still be current if muting holds
		// the music.
		Engine.Run(31);
		Assert.Equal("BackroundMusic2", audio.clip.name);
		App.Instance.ManageMute(false);
		// 600 frames unmuted outlast what is left of the second track, and the first track
		// returns.
		Engine.Run(30);
		Assert.Equal("BackroundMusic1", audio.clip.name);
	}

	[Fact]
	public void TheRatePromptShowsOnGooglePlayUntilAnswered() {
		ToMenu();
		Assert.NotNull(Find("RateAgreeWindow"));
		Press("MainMenu", "OnButtonRateAgreeCancel");
		Assert.Null(Find("RateAgreeWindow"));
		Assert.Equal(0, PlayerPrefs.GetInt("RateAgree"));
		Assert.False(AppSocial.Instance.ActiveSocialAll);
		Press("MainMenu", "OnButtonRateAgreeOk");
		Assert.Equal(1, PlayerPrefs.GetInt("RateAgree"));
		Assert.True(AppSocial.Instance.ActiveSocialAll);
	}

	[Fact]
	public void WithNoSocialPlatformThereIsNoPromptAndNoLeadOrShareButton() {
		Boot();
		App.Instance.Platform = App.SocialPlatform.None;
		Engine.Run(3.2f);
		Assert.Null(Find("RateAgreeWindow"));
		Assert.Null(Find("ButtonLead"));
		Assert.Null(Find("ButtonShare"));
	}

	[Fact]
	public void TheLeadButtonOpensTheWindowWhenSignedInElseAsksAgainOrSignsInAgain() {
		ToMenu();
		Press("MainMenu", "OnButtonRateAgreeCancel");
		Press("MainMenu", "OnButtonLead");
		Assert.NotNull(Find("RateAgreeWindow"));
		Press("MainMenu", "OnButtonRateAgreeOk");
		// Signed out by hand, the button below signs in again instead of opening the window, whose
		// tween stays unplayed (null).
		AppSocial.Instance.ActiveSocialAll = false;
		Press("MainMenu", "OnButtonLead");
		Assert.True(AppSocial.Instance.ActiveSocialAll);
		Assert.Null(Tween("LeadWindow").direction);
		Press("MainMenu", "OnButtonLead");
		Assert.Equal("Forward", Tween("LeadWindow").direction);
		Press("MainMenu", "OnButtonLeadExit");
		Assert.Equal("Reverse", Tween("LeadWindow").direction);
	}

	[Fact]
	public void TheTopTenShowsTheSubmittedBestOfAllPlayersOrOfFriends() {
		// This runs after the constructor's Reset, and Boot never clears it, so Rival is on the
		// board, not as a friend.
		PlayGamesPlatform.Submit("Rival", 50, false);
		ToMenu();
		Press("MainMenu", "OnButtonRateAgreeOk");
		Press("MainMenu", "OnButtonStartGame");
		Engine.Run(0.2f);
		Catch("ItemBonus(Clone)");
		Press("GameGUI", "ButtonPause");
		Press("GameGUI", "LoadLevelMenu");
		Engine.Run(0.1f);
		Assert.Equal("Rival", Text("Name1"));
		// The player's ReportScore marks them a friend, so in the friends list below they come
		// first.
		Assert.Equal("Player", Text("Name2"));
		Assert.Equal("1", Text("Score2"));
		Press("MainMenu", "OnButtonFriends");
		Engine.Run(0.05f);
		Assert.Equal("Player", Text("Name1"));
		Assert.NotNull(Find("NameWindowBestFriends"));
		Press("MainMenu", "OnButtonGlobal");
		Engine.Run(0.05f);
		Assert.Equal("Rival", Text("Name1"));
		Press("MainMenu", "OnButtonLeaderTest");
		Assert.Equal(1, Logged("Rival 50"));
	}

	[Fact]
	public void ShareSendsTheStoresTextInTheLanguageAndNothingInAnotherLanguage() {
		StartGame();
		PlayerPrefs.SetInt("Score", 12);
		Press("GameGUI", "ButtonShare");
		Assert.Equal(1, Logged("Share: My result:12 score"));
		Press("GameGUI", "LoadLevelMenu");
		Engine.Run(0.1f);
		Press("MainMenu", "OnButtonShareIt");
		Assert.Equal(2, Logged("https://play.google.com"));
		Press("MainMenu", "OnButtonLangRus");
		App.Instance.SharePlatform = App.SocialSharePlatform.Opera;
		Press("MainMenu", "OnButtonShareIt");
		Assert.Equal(1, Logged("Расшарить: Прикольная игра!"));
		Assert.Equal(1, Logged("apps.opera.com"));
		Localization.language = "German";
		Press("MainMenu", "OnButtonShareIt");
		// Four share presses give three share sheets, so the German press sends none.
		Assert.Equal(3, Logged("Share sheet:"));
	}

	[Fact]
	public void TheLanguageButtonsSetTheLanguageAndTheMenuMarksIt() {
		ToMenu();
		Assert.NotNull(Find("LangEngOn"));
		Assert.Null(Find("LangRusOn"));
		Press("MainMenu", "OnButtonLangRus");
		Engine.Run(0.05f);
		Assert.Equal("Russian", Localization.language);
		Assert.Null(Find("LangEngOn"));
		Assert.NotNull(Find("LangRusOn"));
		Press("MainMenu", "OnButtonLangEng");
		Engine.Run(0.05f);
		Assert.NotNull(Find("LangEngOn"));
	}

	[Fact]
	public void TheWebButtonsOpenTheirPages() {
		ToMenu();
		Press("MainMenu", "OnButtonTwitter");
		Press("MainMenu", "OnButtonFacebook");
		Press("MainMenu", "OnButtonMySite");
		Assert.Equal(1, Logged("open http://twitter.com/"));
		Assert.Equal(1, Logged("open http://facebook.com/"));
		Assert.Equal(1, Logged("open http://www."));
	}

	[Fact]
	public void TheAdButtonShowsAnAd() {
		ToMenu();
		Press("MainMenu", "ShowAdDebug");
		Assert.Equal(1, AdNetwork.Shown);
	}

	[Fact]
	public void JumpAndFireReachThePlayer() {
		StartGame();
		Press("GameGUI", "ButtonJump");
		// 8 and 10 are jumpForce and fireForce from Scenes, added as impulses to a velocity at
		// rest.
		Assert.Equal(8, Find("Player").GetComponent<Rigidbody2D>().velocity.y);
		Press("GameGUI", "ButtonFire");
		Assert.Equal(10, Find("Snowball(Clone)").GetComponent<Rigidbody2D>().velocity.x);
	}
}
