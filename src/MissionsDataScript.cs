/*
 * Holds the per-level mission definitions set in the Inspector and reports the mission, target and
 * current player progress for a given slot. Only one instance survives scene loads, because later
 * copies destroy themselves in Awake. After each scene load it finds the MissionsLevelScript on
 * the "Missions" object again, and that script's counters supply the player's progress.
 * GetBackMission chooses the level arrays by scene name or by an explicit level number and returns
 * a three-element array.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MissionsDataScript : MonoBehaviour {
    public enum missions {gold, secret, monster, noMonster, jump, box, plane, tnt, nitro};
    public missions[] level_1;
    public int[] value_1;
    public missions[] level_2;
    public int[] value_2;
    public missions[] level_3;
    public int[] value_3;
    public missions[] level_4;
    public int[] value_4;
    public missions[] level_5;
    public int[] value_5;
    public missions[] level_6;
    public int[] value_6;
    public missions[] level_7;
    public int[] value_7;
    public missions[] level_8;
    public int[] value_8;
    public missions[] level_9;
    public int[] value_9;
    public missions[] level_10;
    public int[] value_10;
    public missions[] level_11;
    public int[] value_11;
    public missions[] level_12;
    public int[] value_12;
    public missions[] level_13;
    public int[] value_13;
    public missions[] level_14;
    public int[] value_14;
    public missions[] level_15;
    public int[] value_15;
    public missions[] level_16;
    public int[] value_16;
    public string[] textMissions;

    public MissionsLevelScript missionsLevel;

    /// <summary>
    /// Static, so the first instance claims it, and any later copy is destroyed before it
    /// initialises.
    /// </summary>
    private static bool exist = false;

	void Awake () {
		if(!exist){
			exist = true;
			DontDestroyOnLoad(this.gameObject);
		}else{
			DestroyImmediate(this.gameObject);
			// Returning here keeps the destroyed duplicate from filling textMissions.
			return;
		}

        // Indexed by the missions enum value, so the order must match the enum's nine members. For
        // example, gold maps to string 9 and tnt to string 16.
        textMissions = new string[9];
        textMissions[0] = LanguageScript.get_string(9);
        textMissions[1] = LanguageScript.get_string(10);
        textMissions[2] = LanguageScript.get_string(11);
        textMissions[3] = LanguageScript.get_string(12);
        textMissions[4] = LanguageScript.get_string(13);
        textMissions[5] = LanguageScript.get_string(14);
        textMissions[6] = LanguageScript.get_string(15);
        textMissions[7] = LanguageScript.get_string(16);
        textMissions[8] = LanguageScript.get_string(17);
    }
    void Start()
    {
        RefreshReference();
    }
    void OnEnable()
    {
        // sceneLoaded fires on each load, which lets the persistent object update its reference.
        // Start covers the scene this object first appears in.
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }
    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }
    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        RefreshReference();
    }

    /// <summary>
    /// Any currLevel other than -1 overrides the active scene name, so currLevel 3 reads level_3
    /// from any scene. A name not listed below returns null.
    /// </summary>
    public int[] GetBackMission(int pos,int currLevel)
    {
        string currScene = SceneManager.GetActiveScene().name;
        if(currLevel != -1)
        {
            currScene = "level_" + currLevel;
        }
        // level_base shares level 1's missions, and "level_4 - Copy" shares level 4's.
        if (currScene == "level_1" || currScene == "level_base")
        {
            return GetBackOneMission(level_1, value_1, pos);
        }
        else if (currScene == "level_2")
        {
            return GetBackOneMission(level_2, value_2, pos);
        }
        else if(currScene == "level_3")
        {
            return GetBackOneMission(level_3, value_3, pos);
        }
        else if(currScene == "level_4" || currScene == "level_4 - Copy")
        {
            return GetBackOneMission(level_4, value_4, pos);
        }
        else if (currScene == "level_5")
        {
            return GetBackOneMission(level_5, value_5, pos);
        }
        else if (currScene == "level_6")
        {
            return GetBackOneMission(level_6, value_6, pos);
        }
        else if (currScene == "level_7")
        {
            return GetBackOneMission(level_7, value_7, pos);
        }
        else if (currScene == "level_8")
        {
            return GetBackOneMission(level_8, value_8, pos);
        }
        else if (currScene == "level_9")
        {
            return GetBackOneMission(level_9, value_9, pos);
        }
        else if (currScene == "level_10")
        {
            return GetBackOneMission(level_10, value_10, pos);
        }
        else if (currScene == "level_11")
        {
            return GetBackOneMission(level_11, value_11, pos);
        }
        else if (currScene == "level_12")
        {
            return GetBackOneMission(level_12, value_12, pos);
        }
        else if (currScene == "level_13")
        {
            return GetBackOneMission(level_13, value_13, pos);
        }
        else if (currScene == "level_14")
        {
            return GetBackOneMission(level_14, value_14, pos);
        }
        else if (currScene == "level_15")
        {
            return GetBackOneMission(level_15, value_15, pos);
        }
        else if (currScene == "level_16")
        {
            return GetBackOneMission(level_16, value_16, pos);
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// pos must be a valid index in both arrays, so each level's mission and value arrays need
    /// matching lengths.
    /// </summary>
    private int[] GetBackOneMission(missions[] currMissions,int[] currValue,int pos)
    {
        int[] rep = new int[3]; //0 mission - 1 value - 2 valuePlayer

        rep[0] = (int)currMissions[pos];
        rep[1] = currValue[pos];
        rep[2] = GetBackValuePlayer(currMissions[pos]);

        return rep;
    }

    /// <summary>
    /// Refreshes the reference first. It returns 0 when no "Missions" object exists, so a target
    /// can still be read without player progress.
    /// </summary>
    private int GetBackValuePlayer(missions currMission)
    {
        RefreshReference();

        if (!GameObject.Find("Missions"))
        {
            return 0;
        }

        switch(currMission){
            case missions.box:
                return missionsLevel.currBox;
            case missions.gold:
                return missionsLevel.currGold;
            case missions.jump:
                return missionsLevel.currJump;
            case missions.monster:
                return missionsLevel.currMonster;
            case missions.nitro:
                return missionsLevel.currNitroGold;
            // noMonster reads the same monster counter as monster.
            case missions.noMonster:
                return missionsLevel.currMonster;
            case missions.plane:
                return missionsLevel.currCircle;
            case missions.secret:
                return missionsLevel.currZone;
            case missions.tnt:
                return missionsLevel.currTNTKill;
        }

        return 0;
    }

    /// <summary>
    /// Keeps the previous reference when no "Missions" object is found.
    /// </summary>
    private void RefreshReference()
    {
        if (GameObject.Find("Missions"))
        {
            missionsLevel = GameObject.Find("Missions").GetComponent<MissionsLevelScript>();
        }
    }

}
