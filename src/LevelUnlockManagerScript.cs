/*
 * Drives the level map's locked and unlocked state from PlayerPrefs flags, when the scene starts
 * and after a forced unlock. CheckAvailability walks every level: levels already marked unlocked
 * open at once, while newly flagged ones get a delayed unlock animation and are then stored as
 * unlocked. Every fourth level is a boss level that opens only when CheckBossLevel finds enough
 * gold medals and stars, or when its force flag is set. Reaching certain new levels can show the
 * rate panel and unlock achievements.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUnlockManagerScript : MonoBehaviour {
	public GameObject[] infoLevel;
	public Image[] iconLevel;
	public Button[] buttonLevel;
	public Animator[] infoAnim;
	public GameObject[] infoBoss;
	public int[] bossMM;

	public AudioSource clipUnlock;
	public MenuManagerScript menuManager;

	public Animator debug;
	private int lastPos = 0;
	private GameSettingsScript settings;

	private GooglePlayGamesScript googlePlay;

	public PanelRateScript panelRate;

    public GameObject[] buttonsUnlock;

	void Awake () {
		settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
        if (GameObject.Find("GooglePlayGames"))
        {
            googlePlay = GameObject.Find("GooglePlayGames").GetComponent<GooglePlayGamesScript>();
        }
	}
	
	void Start () {
		CheckAvailability();
	}

	/// <summary>
	/// value is the 1-based level number. Setting both the force flag and the new-unlock flag makes
	/// the next pass treat a boss level as newly unlocked, whatever its medal and star counts.
	/// </summary>
	public void ForceUnlock (int value) {
		PlayerPrefs.SetInt("force_unlock_"+value,1);
		PlayerPrefs.SetInt("newunlock_level_"+value,1);
		CheckAvailability();
	}

	private void CheckAvailability () {
		int unlockLevel = 0;
		PlayerPrefs.SetInt("unlock_level_1",1);
		
		// Rebuilt on each pass so infoAnim matches infoLevel in length. iconLevel and buttonLevel
		// must be at least as long, since they share the same index.
		infoAnim = new Animator[infoLevel.Length];

		for(int i = 0;i<infoLevel.Length;i++){
			infoAnim[i] = infoLevel[i].GetComponent<Animator>();
		}

		for(int i = 0;i<infoLevel.Length;i++){
			if(PlayerPrefs.GetInt("unlock_level_"+(i+1),0) == 1){
				if((i+1) % 4 == 0){
					if(CheckBossLevel((i+1)) || PlayerPrefs.GetInt("force_unlock_"+(i+1),0) == 1){
						unlockLevel++;
						alreadyUnlock(i);
					}	
				}
				if((i+1) % 4 != 0){
					unlockLevel++;
					alreadyUnlock(i);
				}
				
			}else if(PlayerPrefs.GetInt("newunlock_level_"+(i+1),0) == 1){
				if((i+1) % 4 == 0){
					if(CheckBossLevel((i+1)) || PlayerPrefs.GetInt("force_unlock_"+(i+1),0) == 1){

						unlockLevel++;
						// JustUnlock reads lastPos when it runs half a second later, so it
						// animates whichever index this pass set last.
						lastPos = i;
						menuManager.PosContentMap(i + 1);
						Invoke("JustUnlock",0.5f);

						PlayerPrefs.SetInt("unlock_level_"+(i+1),1);
					}
				}
				if((i+1) % 4 != 0){

					unlockLevel++;

					if(i == 2)
					{
						panelRate.Show();
					}
					if(i == 4 && PlayerPrefs.GetInt("rateLater",0) == 1)
					{
						if(googlePlay)
							googlePlay.UnlockAchievement(GooglePlayGamesScript.achievements.first_world);
						PlayerPrefs.SetInt("freeRez",0);
						panelRate.Show();
					}
					if(i == 8 && PlayerPrefs.GetInt("rateLater",0) == 1)
					{
						panelRate.Show();
						if (googlePlay)
							googlePlay.UnlockAchievement(GooglePlayGamesScript.achievements.second_world);
					}
					if(i == 12 && PlayerPrefs.GetInt("rateLater",0) == 1)
					{
						panelRate.Show();
						if (googlePlay)
							googlePlay.UnlockAchievement(GooglePlayGamesScript.achievements.third_world);
					}

					lastPos = i;
					Invoke("JustUnlock",0.5f);

					PlayerPrefs.SetInt("unlock_level_"+(i+1),1);
				}

			}
		}
        // unlockLevel counts the open levels. With 5 open, buttonsUnlock[3] is shown. With fewer
        // than 2 open, the value is negative and the buttons are left unchanged.
        DefineUnlockButton(unlockLevel - 2);
	}

    void DefineUnlockButton (int value)
    {
        if (value < 0)
            return;
        
        foreach(GameObject go in buttonsUnlock)
        {
            go.SetActive(false);
        }
        if(value < buttonsUnlock.Length)
        {
            buttonsUnlock[value].SetActive(true);
        }
    }

	/// <summary>
	/// bossMM holds one pair of gold-medal and star thresholds per boss, for levels 4, 8, 12 and
	/// 16. Level 8, for example, needs at least bossMM[2] gold medals and bossMM[3] stars.
	/// </summary>
	private bool CheckBossLevel(int level){
		//boss 1
		if(level == 4 && bossMM[0] <= settings.MyMedalGold && bossMM[1] <= settings.MyStars){
			return true;
		//boss 2
		}else if(level == 8 && bossMM[2] <= settings.MyMedalGold && bossMM[3] <= settings.MyStars){
			return true;
		}else if(level == 12 && bossMM[4] <= settings.MyMedalGold && bossMM[5] <= settings.MyStars){
			return true;
		}else if(level == 16 && bossMM[6] <= settings.MyMedalGold && bossMM[7] <= settings.MyStars){
			return true;
		}

		return false;
	}

	private void alreadyUnlock (int p){
		infoLevel[p].SetActive(true);
		iconLevel[p].material = null;
		buttonLevel[p].enabled = true;
		infoAnim[p].enabled = false;

		// For boss index p=7 (level 8), this hides infoBoss[1].
		if((p+1) % 4 == 0)
			infoBoss[((p+1)/4)-1].SetActive(false);
	}

	void JustUnlock () {
		if((lastPos+1) % 4 == 0){
			debug = buttonLevel[lastPos].transform.Find("unlock").GetComponent<Animator>();
			debug.enabled = true;
		}
		clipUnlock.Play();
		infoLevel[lastPos].SetActive(true);
		iconLevel[lastPos].material = null;
		buttonLevel[lastPos].enabled = true;
		infoAnim[lastPos].Play("infoLevelSpawn");
	}
}
