// Stand-in for Google Play Games, the sign-in and leaderboard service: signs in a local player,
// named by the PLAY_GAMES_PLAYER setting ("Player" by default), and keeps the best score of each
// player in memory, with a mark for the player's friends (the player among them).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GooglePlayGames {
	public static class PlayGamesPlatform {
		public static string userName = Environment.GetEnvironmentVariable("PLAY_GAMES_PLAYER") ?? "Player";
		internal static Dictionary<string, long> best = new Dictionary<string, long>();
		internal static HashSet<string> friends = new HashSet<string>();

		public static bool Authenticate() {
			Console.WriteLine("Play Games: signed in as " + userName);
			return true;
		}

		public static void ReportScore(long score) {
			Submit(userName, score, true);
		}

		public static void Submit(string player, long score, bool friend) {
			if (!best.ContainsKey(player) || best[player] < score) {
				best[player] = score;
			}
			if (friend) {
				friends.Add(player);
			}
		}

		// The best scores first, of all players or of friends only.
		public static List<KeyValuePair<string, long>> LoadScores(bool friendsOnly) {
			return best.Where(p => !friendsOnly || friends.Contains(p.Key)).OrderByDescending(p => p.Value).ToList();
		}

		public static void ShowLeaderboardUI() {
			Console.WriteLine("Play Games leaderboard:");
			foreach (KeyValuePair<string, long> p in LoadScores(false)) {
				Console.WriteLine("  " + p.Key + " " + p.Value);
			}
		}
	}
}
