using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The run: its level, its clock and its end.
/// </summary>
public class LevelDataScript : MonoBehaviour {

	public static int idlevel = 1;

	public bool TimerStart;
	public int emerald;
	public GameObject panelEnd;

	private float startTime;
	private float endTime;

	private GameSettingsScript settings;
	private MissionsLevelScript missions;
	private ActivateBonusScript activateBonusScript;

	/// <summary>
	/// "level_N" is level N; any other name, such as "level_base", is level 1.
	/// </summary>
	void Awake () {
		int level;
		if(int.TryParse(SceneManager.GetActiveScene().name.Replace("level_", string.Empty), out level))
			idlevel = level;
		else
			idlevel = 1;

		settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
		missions = GameObject.Find("Missions").GetComponent<MissionsLevelScript>();
		if(GameObject.Find("BonusNitro")){
			activateBonusScript = GameObject.Find("BonusNitro").GetComponentInChildren<ActivateBonusScript>();
		}
	}

	void Start () {
		startTime = Time.time;
		TimerStart = true;

		if(settings.MyLife <= 0)
			GameObject.Find("PanelNoLife").GetComponent<PanelNoLifeScript>().Open();
	}

	/// <summary>
	/// Seconds since the start; once the level is over, its final time.
	/// </summary>
	public float GetTime () {
		if(!TimerStart)
			return endTime;
		return Time.time - startTime;
	}

	/// <summary>
	/// The death stands: it costs a life and the level starts over.
	/// </summary>
	public void ValidDeath () {
		if(settings.MyLife > 0)
			settings.MyLife--;
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	public void RemoveNitro () {
		if(activateBonusScript){
			activateBonusScript.Reset();
		}
	}

	/// <summary>
	/// The finish line. Counts once: the clock stops, the gold and emeralds are credited, the
	/// next level is unlocked (not in a challenge) and the end panel shows the result.
	/// </summary>
	public void EndLevel () {
		if(!TimerStart)
			return;

		endTime = Time.time - startTime;
		TimerStart = false;

		settings.MyGold += missions.currGold;
		settings.MyDiamond += emerald;

		if(!settings.challenge)
			PlayerPrefs.SetInt("newunlock_level_" + (idlevel + 1), 1);

		panelEnd.SetActive(true);
		panelEnd.GetComponent<PanelEndScript>().TimeGame(endTime, missions.currGold, emerald);
	}
}
