using UnityEngine;

/// <summary>
/// Bonus durations in seconds, one per bonus level: index level - 1.
/// </summary>
public class BonusSettingsScript : MonoBehaviour {

	public enum bonus {fly, tnt, nitro};

	public static int maxLevel = 5;

	public float[] durationFly;
	public float[] durationTNT;
	public float[] durationNitro;

	/// <summary>
	/// Called from other scripts' Awake, so the settings are looked up here rather than in Awake.
	/// </summary>
	public float GetCurrDuration (bonus b) {
		GameSettingsScript settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();

		if(b == bonus.fly)
			return durationFly[settings.MyLevelSeagull - 1];
		if(b == bonus.tnt)
			return durationTNT[settings.MyLevelTNT - 1];
		return durationNitro[settings.MyLevelNitro - 1];
	}
}
