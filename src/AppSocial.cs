/*
 * Signs in to Google Play Games and mirrors both leaderboards, all players and friends only, as
 * ten names and scores each, plus the player's rank and score. Instance is the last object to
 * wake. Start signs in only if App's RateAgree is 1, and a successful sign-in or any score report
 * reloads both lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;

public class AppSocial : MonoBehaviour {
	public bool ActiveSocialAll;
	public string[] TopPlayerNameGlobal = new string[10];
	public long[] TopPlayerScoreGlobal = new long[10];
	public string[] TopPlayerNameFriends = new string[10];
	public long[] TopPlayerScoreFriends = new long[10];
	public long PlayerScore;
	public int PlayerRankGlobal;
	public int PlayerRankFriends;

	private static AppSocial Singleton;

	public static AppSocial Instance {
		get {
			return Singleton;
		}
	}

	void Awake() {
		Singleton = this;
	}

	void Start() {
		// Sign-in happens only once the player agreed.
		if (App.Instance.RateAgree == 1) {
			SocialIni ();
		}
	}

	public void SocialIni() {
		ActiveSocialAll = PlayGamesPlatform.Authenticate ();
		if (ActiveSocialAll) {
			LoadLeaderboard ();
		}
	}

	public void GPLeaderBoardSaveScore() {
		PlayGamesPlatform.ReportScore (App.Instance.PlayerScore);
		LoadLeaderboard ();
	}

	public void GPLeaderboardShow() {
		PlayGamesPlatform.ShowLeaderboardUI ();
	}

	private void LoadLeaderboard() {
		PlayerRankGlobal = LoadTopTen (PlayGamesPlatform.LoadScores (false), TopPlayerNameGlobal, TopPlayerScoreGlobal);
		PlayerRankFriends = LoadTopTen (PlayGamesPlatform.LoadScores (true), TopPlayerNameFriends, TopPlayerScoreFriends);
	}

	// Fills the ten best names and scores; returns the player's rank, 0 when not listed.
	private int LoadTopTen(List<KeyValuePair<string, long>> scores, string[] names, long[] points) {
		int rank = 0;
		// Example: scores Rival 50, Player 1 give rank 2 and PlayerScore 1. Entries past the tenth
		// still count for the rank, and slots beyond a short list keep older values.
		for (int i = 0; i < scores.Count; i++) {
			if (i < 10) {
				names[i] = scores[i].Key;
				points[i] = scores[i].Value;
			}
			if (scores[i].Key == PlayGamesPlatform.userName) {
				rank = i + 1;
				PlayerScore = scores[i].Value;
			}
		}
		return rank;
	}
}
