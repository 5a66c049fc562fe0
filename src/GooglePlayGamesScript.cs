using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

/// <summary>
/// Play Games for the whole game (object "GooglePlayGames", kept across scenes): signs the player in,
/// unlocks the achievements, submits each finished level's time in ms to that level's board, and
/// fills the small rankings of the end and challenge panels.
/// </summary>
public class GooglePlayGamesScript : MonoBehaviour {

	public enum achievements {stars_3, stars_50, stars_100, first_world, second_world, third_world, first_medal, medal_10, medal_100};

	private static bool exist = false;

	// The labels showing the local player's own name and best time on the board last shown.
	private Text ownName;
	private Text ownTime;
	private PlayGamesScore ownScore;

	void Awake () {
		if (!exist) {
			exist = true;
			DontDestroyOnLoad(this);
		}
		else {
			DestroyImmediate(gameObject);
			return;
		}
		PlayGamesPlatform.Instance.Authenticate(SignedIn);
	}

	void SignedIn (bool success) {
		if (!success)
			print("Play Games: sign-in failed");
	}

	void Reported (bool success) {
		if (!success)
			print("Play Games: not reported, not signed in");
	}

	string BoardId (int level) {
		return "level_" + level;
	}

	public void UnlockAchievement (achievements a) {
		PlayGamesPlatform.Instance.UnlockAchievement(a.ToString(), Reported);
	}

	public void SubmitScore (int level, float time) {
		long ms = (long)System.Math.Round(time * 1000.0);
		PlayGamesPlatform.Instance.ReportScore(ms, BoardId(level), Reported);
	}

	public void ShowMiniBoard (int level, LeaderboardTimeSpan span, Text[] pos, Text[] name, Text[] score) {
		int rows = System.Math.Min(pos.Length, System.Math.Min(name.Length, score.Length));
		PlayGamesPlatform.Instance.LoadScores(BoardId(level), span, rows, data => FillBoard(data, pos, name, score));
	}

	void FillBoard (LeaderboardScoreData data, Text[] pos, Text[] name, Text[] score) {
		for (int i = 0; i < pos.Length && i < name.Length && i < score.Length; i++) {
			PlayGamesScore row = data.Valid && i < data.Scores.Length ? data.Scores[i] : null;
			pos[i].text = row != null ? "" + row.rank : string.Empty;
			name[i].text = row != null ? row.userName : string.Empty;
			score[i].text = row != null ? FormatTime(row.value) : string.Empty;
		}
		ownScore = data.Valid ? data.PlayerScore : null;
		RefreshOwn();
	}

	public void DefineText (Text name, Text time) {
		ownName = name;
		ownTime = time;
		RefreshOwn();
	}

	void RefreshOwn () {
		if (ownName)
			ownName.text = ownScore != null ? ownScore.userName : string.Empty;
		if (ownTime)
			ownTime.text = ownScore != null ? FormatTime(ownScore.value) : string.Empty;
	}

	// Seconds with two decimals and the unit, as PanelEndScript shows times.
	string FormatTime (long ms) {
		float time = ms / 1000f;
		return (time.ToString("F2") + LanguageScript.get_string(36)).ToUpper();
	}
}
