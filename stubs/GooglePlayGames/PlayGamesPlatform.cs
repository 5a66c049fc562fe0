// Stand-in for the Google Play Games plugin's PlayGamesPlatform: signs the local player in at once,
// keeps the achievements unlocked and every score submitted per leaderboard with its time, and loads
// a board for a time span (entries of the last day, the last week, or ever): each player's best
// (lowest value: the boards hold race times) counts, best first. Callbacks answer at once.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		static PlayGamesPlatform instance;
		public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

		public const string localUserId = "local_player";
		public readonly string localUserName = string.IsNullOrEmpty(Environment.UserName) ? "Player" : Environment.UserName;

		readonly HashSet<string> achievements = new HashSet<string>();
		readonly Dictionary<string, List<PlayGamesScore>> boards = new Dictionary<string, List<PlayGamesScore>>();
		bool signedIn;

		PlayGamesPlatform()
		{
		}

		public IReadOnlyCollection<string> UnlockedAchievements
		{
			get { return achievements; }
		}

		/// <summary>Every entry submitted to a board (other players' entries may be added here).</summary>
		public List<PlayGamesScore> Board(string leaderboardId)
		{
			List<PlayGamesScore> board;
			if (!boards.TryGetValue(leaderboardId, out board))
				boards[leaderboardId] = board = new List<PlayGamesScore>();
			return board;
		}

		public void Authenticate(Action<bool> callback)
		{
			if (!signedIn)
				Debug.Log("Play Games: signed in as " + localUserName);
			signedIn = true;
			callback?.Invoke(true);
		}

		public void UnlockAchievement(string achievementID, Action<bool> callback)
		{
			if (signedIn && achievements.Add(achievementID))
				Debug.Log("Play Games: achievement " + achievementID + " unlocked");
			callback?.Invoke(signedIn);
		}

		public void ReportScore(long score, string leaderboardId, Action<bool> callback)
		{
			if (signedIn)
			{
				Board(leaderboardId).Add(new PlayGamesScore(localUserId, localUserName, score, DateTime.Now));
				Debug.Log("Play Games: score " + score + " submitted to " + leaderboardId);
			}
			callback?.Invoke(signedIn);
		}

		public void LoadScores(string leaderboardId, LeaderboardTimeSpan timeSpan, int rowCount, Action<LeaderboardScoreData> callback)
		{
			if (!signedIn)
			{
				callback(new LeaderboardScoreData(leaderboardId, false, new PlayGamesScore[0], null));
				return;
			}
			PlayGamesScore[] ranked = Best(Board(leaderboardId), Since(timeSpan))
				.Select((s, i) => new PlayGamesScore(s.userID, s.userName, s.value, s.date, i + 1)).ToArray();
			callback(new LeaderboardScoreData(leaderboardId, true, ranked.Take(rowCount).ToArray(),
				ranked.FirstOrDefault(s => s.userID == localUserId)));
		}

		static IEnumerable<PlayGamesScore> Best(List<PlayGamesScore> board, DateTime since)
		{
			return board.Where(s => s.date >= since)
				.GroupBy(s => s.userID)
				.Select(player => player.OrderBy(s => s.value).ThenBy(s => s.date).First())
				.OrderBy(s => s.value).ThenBy(s => s.date);
		}

		static DateTime Since(LeaderboardTimeSpan timeSpan)
		{
			if (timeSpan == LeaderboardTimeSpan.Daily)
				return DateTime.Now.AddDays(-1);
			if (timeSpan == LeaderboardTimeSpan.Weekly)
				return DateTime.Now.AddDays(-7);
			return DateTime.MinValue;
		}
	}
}
