// Stand-in for the Google Play Games plugin's BasicApi: the leaderboard time spans and the loaded
// scores of a board (SavedGame is only named in a using).
namespace GooglePlayGames.BasicApi
{
	public enum LeaderboardTimeSpan { Daily, Weekly, AllTime }

	public class LeaderboardScoreData
	{
		public string Id { get; }
		public bool Valid { get; }
		/// <summary>Each player's best entry in the span, best (lowest) first, ranked from 1.</summary>
		public PlayGamesScore[] Scores { get; }
		/// <summary>The local player's ranked entry, or null when it has none in the span.</summary>
		public PlayGamesScore PlayerScore { get; }

		public LeaderboardScoreData(string id, bool valid, PlayGamesScore[] scores, PlayGamesScore playerScore)
		{
			Id = id;
			Valid = valid;
			Scores = scores;
			PlayerScore = playerScore;
		}
	}
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	internal class Placeholder
	{
	}
}
