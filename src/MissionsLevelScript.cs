using UnityEngine;

/// <summary>
/// The run's mission counters. MissionsDataScript reads them back as the player's progress.
/// </summary>
public class MissionsLevelScript : MonoBehaviour {

	public int currGold;
	public int currZone;
	public int currMonster;
	public int currJump;
	public int currBox;
	public int currCircle;
	public int currTNTKill;
	public int currNitroGold;

	public int[] missionsValided = new int[3];

	private MissionsDataScript missionsData;

	void Awake () {
		missionsData = GameObject.Find("MissionsData").GetComponent<MissionsDataScript>();
	}

	/// <summary>
	/// A mission is done when its progress reaches the target, or, for noMonster, stays at or
	/// under it. A done mission keeps its star in "level_{level}_{slot}".
	/// </summary>
	public void CheckAtEnd () {
		for(int i = 0; i < 3; i++){
			int[] mission = missionsData.GetBackMission(i, LevelDataScript.idlevel);
			bool done = mission[2] >= mission[1];
			if(mission[0] == (int)MissionsDataScript.missions.noMonster)
				done = mission[2] <= mission[1];

			if(done){
				missionsValided[i] = 1;
				PlayerPrefs.SetInt("level_" + LevelDataScript.idlevel + "_" + i, 1);
			}
		}
	}
}
