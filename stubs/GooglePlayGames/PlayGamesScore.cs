// Stand-in for the Google Play Games plugin's score: one entry of a leaderboard.
using System;

namespace GooglePlayGames
{
	public class PlayGamesScore
	{
		public string userID { get; }
		public string userName { get; }
		public long value { get; }
		public DateTime date { get; }
		/// <summary>Place in a loaded board (1 = best); 0 for a submitted entry.</summary>
		public int rank { get; }

		public PlayGamesScore(string userID, string userName, long value, DateTime date, int rank = 0)
		{
			this.userID = userID;
			this.userName = userName;
			this.value = value;
			this.date = date;
			this.rank = rank;
		}
	}
}
