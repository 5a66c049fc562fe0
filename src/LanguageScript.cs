using UnityEngine;

/// <summary>
/// The game's texts by id, in English.
/// </summary>
public static class LanguageScript {

	/// <summary>
	/// True on a Chinese system, where analytics stay off.
	/// </summary>
	public static bool chinese = Application.systemLanguage == SystemLanguage.Chinese
		|| Application.systemLanguage == SystemLanguage.ChineseSimplified
		|| Application.systemLanguage == SystemLanguage.ChineseTraditional;

	/// <summary>
	/// An unknown id gives an empty string.
	/// </summary>
	public static string get_string(int id){
		switch(id){
			case 7: return "Level";
			// 9 to 17 follow MissionsDataScript.missions: gold to nitro.
			case 9: return "Gold";
			case 10: return "Secret zones";
			case 11: return "Monsters";
			case 12: return "Monsters at most";
			case 13: return "Jumps";
			case 14: return "Boxes";
			case 15: return "Plane rings";
			case 16: return "TNT kills";
			case 17: return "Nitro gold";
			case 34: return "h";
			case 35: return "m";
			case 36: return "s";
			case 74: return "Share with";
			case 92: return "New levels are waiting for you!";
			case 93: return "We miss you! Come back and play!";
			case 94: return "A week already! Your adventure is waiting!";
			case 121: return "No more ads";
			case 123: return "Can you beat my time?";
			case 126: return "Do you like the game? Please rate it!";
			case 145: return "Come and play with me";
		}
		return string.Empty;
	}

	public static string GetLowerString(int id){
		return get_string(id).ToLower();
	}
}
