/*
 * Fills the end-of-level panel with mission progress lines, star pop-ups, the medal and chest
 * earned by the finish time, the best time, a ranking board and the rewards count. OnEnable runs
 * as the panel opens. It hides the in-game controls, checks missions, swaps the music for the
 * victory sound and starts the staggered star coroutine. TimeGame must be called with the run's
 * time, gold and emeralds; it picks the medal, stores a new best time outside challenge mode, logs
 * analytics and submits the score. Awake finds many references by object name, so those objects
 * must exist in the scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using GooglePlayGames.BasicApi;

public class PanelEndScript : MonoBehaviour {
	public Text timerText;
	public Text bestText;
	public GameObject buttonRetry;
	public GameObject newRecordText;
	public AudioClip sound;
	public MissionsLevelScript missions;
    public Text goldText;
    public RectTransform goldIcon;
    
    public Text wordBest;
    public Text valueBest;

    /// <summary>
    /// Static, so the last medal tier (1 wood, 2 iron, 3 gold) can be read through the class by
    /// other scripts.
    /// </summary>
    public static int medalRef = 1;
    
    public Text ranking_name;
    public Text ranking_time;

    public Animator[] animatorStars;
    public ParticleSystem[] explodeStarsParticles;
    public Image[] starsSprite;

    public Text textEmerald;
    public Image imageEmerald;

    public Image medal;
    public MedalReferenceScript medalReference;

    public Text[] missionsStr;

    public Image chestImg;
    public Image chestShadow;
    
    public Text[] rankingPos;
    public Text[] rankingName;
    public Text[] rankingScore;

    public Text nbrRewardsText;

    public bool tuto = false;

    private ChallengeReferenceScript challengeReference;

    private MissionsDataScript missionsData;

    private GooglePlayGamesScript googlePlay;

    private GameObject gameController;

    private GameSettingsScript settings;
    
    private GameCenterScript gameCenter;

    private SoundsScript soundsManager;
    private AudioSource music;
    private AudioSource victorySound;

    private AdsManagerScript adsManager;
    private void Awake()
    {
		missionsData = GameObject.Find ("MissionsData").GetComponent<MissionsDataScript>();
        
        gameController = GameObject.Find("Canvas_controller");

        missions = GameObject.Find("Missions").GetComponent<MissionsLevelScript>();

        settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();

        if (GameObject.Find("GooglePlayGames"))
        {
            googlePlay = GameObject.Find("GooglePlayGames").GetComponent<GooglePlayGamesScript>();
        }
        
        soundsManager = GameObject.Find("SoundsManager").GetComponent<SoundsScript>();

        music = GameObject.Find("Music").GetComponent<AudioSource>();
        victorySound = GameObject.Find("victory_sound").GetComponent<AudioSource>();

        adsManager = GameObject.Find("AdsManager").GetComponent<AdsManagerScript>();
    }
	// Use this for initialization
	void Start () {
		PanelManagerScript.alwaysHide = true;
        if (googlePlay)
        {
            googlePlay.DefineText(ranking_name, ranking_time);

            // Runs only when the GooglePlayGames object exists. It fills the three ranking columns
            // with weekly scores for the current level.
            googlePlay.ShowMiniBoard(LevelDataScript.idlevel, LeaderboardTimeSpan.Weekly, rankingPos, rankingName, rankingScore);
        }
	}

    public void Rate()
    {
        Application.OpenURL("market://details?id=" + Application.identifier);
    }

    public void OnEnable ()
	{
		gameController.SetActive (false);
		// Missions are checked before the mission texts and the star coroutine read
		// missionsValided.
		missions.CheckAtEnd ();
		StartCoroutine (PopUpStars());

		DefineTextMissions ();

        music.Stop();
        victorySound.Play();

        // LateSoundMedal fires 1.42 s after opening, which falls between the star steps at 1.3 s
        // and 1.6 s in PopUpStars.
        Invoke("LateSoundMedal", 1.42f);

        ShieldPlayerScript.active = false;
    }

    void LateSoundMedal()
    {
        soundsManager.PLayButton(11);
    }

    void DefineTextMissions()
    {
        // Each call builds that slot's array afresh. Entry 0 is the enum index, entry 1 the target
        // and entry 2 the player's count.
        int tagMission1 = missionsData.GetBackMission(0,LevelDataScript.idlevel)[0];
        int tagMission2 = missionsData.GetBackMission(1,LevelDataScript.idlevel)[0];
        int tagMission3 = missionsData.GetBackMission(2, LevelDataScript.idlevel)[0];

        int valueMission1 = missionsData.GetBackMission(0,LevelDataScript.idlevel)[1];
        int valueMission2 = missionsData.GetBackMission(1,LevelDataScript.idlevel)[1];
        int valueMission3 = missionsData.GetBackMission(2,LevelDataScript.idlevel)[1];

        int valuePlayerMission1 = missionsData.GetBackMission(0, LevelDataScript.idlevel)[2];
        int valuePlayerMission2 = missionsData.GetBackMission(1, LevelDataScript.idlevel)[2];
        int valuePlayerMission3 = missionsData.GetBackMission(2, LevelDataScript.idlevel)[2];

        // A validated mission shows its target as the count. For example, a target of 5 with a
        // count of 7 displays 5/5.
        if (missions.missionsValided[0] == 1)
        {
            valuePlayerMission1 = valueMission1;
        }
        if (missions.missionsValided[1] == 1)
        {
            valuePlayerMission2 = valueMission2;
        }
        if (missions.missionsValided[2] == 1)
        {
            valuePlayerMission3 = valueMission3;
        }

        // tagMission indexes textMissions, whose order follows the missions enum.
        missionsStr[0].text = (missionsData.textMissions[tagMission1] + "  " + valuePlayerMission1 + "/" + valueMission1).ToUpper();
        missionsStr[1].text = (missionsData.textMissions[tagMission2] + "  " + valuePlayerMission2 + "/" + valueMission2).ToUpper();
        missionsStr[2].text = (missionsData.textMissions[tagMission3] + "  " + valuePlayerMission3 + "/" + valueMission3).ToUpper();
    }

    IEnumerator PopUpStars()
    {
        // Stars appear at 1, 1.3 and 1.6 seconds after enabling, one for each validated mission. A
        // star that is not earned still takes its delay.
        yield return new WaitForSeconds(1f);
        if (missions.missionsValided[0] == 1)
        {
            starsPop(0);
        }

        yield return new WaitForSeconds(0.3f);
        if (missions.missionsValided[1] == 1)
        {
            starsPop(1);
        }

        yield return new WaitForSeconds(0.3f);
        if (missions.missionsValided[2] == 1)
        {
            starsPop(2);
            // The three-stars achievement needs all three missions of this level.
            if(googlePlay && missions.missionsValided[0] == 1 && missions.missionsValided[1] == 1)
                googlePlay.UnlockAchievement(GooglePlayGamesScript.achievements.stars_3);
        }
    }

    void starsPop(int pos)
    {
        // Loads the filled star sprite from Resources on each pop.
        starsSprite[pos].sprite = Resources.Load<Sprite>("stars");
        explodeStarsParticles[pos].Play();
        animatorStars[pos].Play("stars_popup");
        AudioSource.PlayClipAtPoint(sound, Camera.main.transform.position, 0.5f);
    }
    public void TimeGame(float newTime,int gold,int emerald)
    {
        goldText.text = "+" + gold;

        // Runs only on the first finish, because tutoFinish then stays 1. It also reloads ads and
        // requests a rewarded video.
        if(PlayerPrefs.GetInt("tutoFinish",0) == 0)
        {
            tuto = true;
            PlayerPrefs.SetInt("tutoFinish", 1);
            adsManager.reloadAds();
            adsManager.RequestRewardBasedVideo();
        }

        if(emerald > 0)
        {
            // When emeralds are earned, the gold text and icon shift left to make room for the
            // emerald reward.
            goldText.rectTransform.localPosition = new Vector3(-152, 0, -32);
            goldIcon.localPosition = new Vector3(-24, 0, -32);

            imageEmerald.color = Color.white;
            textEmerald.text = "+" + emerald;
        }

        // A value of -1 means the level has no stored best time.
        float bestTime = PlayerPrefs.GetFloat("best_record" + LevelDataScript.idlevel, -1f);

        medalReference = GameObject.Find("MedalReference").GetComponent<MedalReferenceScript>();
        challengeReference = medalReference.GetComponent<ChallengeReferenceScript>();
        // arrayTimer holds time limits: index 2 is the gold limit and index 1 the iron limit.
        // Challenge mode swaps in the challenge limits.
        int[] arrayTimer = medalReference.GetTimer(LevelDataScript.idlevel);
        if (settings.challenge)
        {
            arrayTimer = challengeReference.GetTimer(LevelDataScript.idlevel);
        }
        // Example: with a gold limit of 30 and an iron limit of 40, a 35 s finish fails the gold
        // check and passes the iron one, giving medalRef 2.
        if (newTime <= arrayTimer[2])
        {
            medalRef = 3;
            medal.sprite = Resources.Load<Sprite>("icon_gold");
            chestImg.sprite = Resources.Load<Sprite>("gold_close");
            chestShadow.sprite = Resources.Load<Sprite>("gold_close");

            nbrRewardsText.text = "3";

            if (settings.challenge)
            {
                PlayerPrefs.SetInt("lastChallenge", 2);
            }

            // Each medal tier logs a Medals event with its type and the level.
            Firebase.Analytics.Parameter[] parameters = {
                new Firebase.Analytics.Parameter("type", "gold"),
                new Firebase.Analytics.Parameter("level", LevelDataScript.idlevel),
            };

            Firebase.Analytics.FirebaseAnalytics.LogEvent("Medals", parameters);

            if (googlePlay)
            {
                // The thresholds sit one below 10 and 100, treating MyMedalGold as the count
                // before this medal. The 99 check comes before the 9 check, because any value that
                // passes 99 also passes 9.
                if (settings.MyMedalGold == 0)
                {
                    googlePlay.UnlockAchievement(GooglePlayGamesScript.achievements.first_medal);
                }
                else if (settings.MyMedalGold >= 99)
                {
                    googlePlay.UnlockAchievement(GooglePlayGamesScript.achievements.medal_100);
                }
                else if(settings.MyMedalGold >=  9)
                {
                    googlePlay.UnlockAchievement(GooglePlayGamesScript.achievements.medal_10);
                }
            }
        }
        else if (newTime <= arrayTimer[1])
        {
            medalRef = 2;
            medal.sprite = Resources.Load<Sprite>("medaille fer");

            chestImg.sprite = Resources.Load<Sprite>("iron_close");
            chestShadow.sprite = Resources.Load<Sprite>("iron_close");

            nbrRewardsText.text = "2";

            if (settings.challenge)
            {
                PlayerPrefs.SetInt("lastChallenge", 1);
            }

            Firebase.Analytics.Parameter[] parameters2 = {
                new Firebase.Analytics.Parameter("type", "iron"),
                new Firebase.Analytics.Parameter("level", LevelDataScript.idlevel),
            };

            Firebase.Analytics.FirebaseAnalytics.LogEvent("Medals", parameters2);
        }
        else
        {
            medalRef = 1;
            medal.sprite = Resources.Load<Sprite>("medaille bois");
            chestImg.sprite = Resources.Load<Sprite>("wood_close");
            chestShadow.sprite = Resources.Load<Sprite>("wood_close");

            nbrRewardsText.text = "1";

            if (settings.challenge)
            {
                PlayerPrefs.SetInt("lastChallenge", 0);
            }


            Firebase.Analytics.Parameter[] parameters3 = {
                new Firebase.Analytics.Parameter("type", "wood"),
                new Firebase.Analytics.Parameter("level", LevelDataScript.idlevel),
            };

            Firebase.Analytics.FirebaseAnalytics.LogEvent("Medals", parameters3);
        }

        // A faster time, or no stored time, counts as a record. Challenge runs show the record but
        // never save it, and the best-word labels are blanked.
        if (newTime < bestTime || bestTime == -1f)
        {
            bestText.text = FormatTimeToText(newTime);

            if(!settings.challenge)
            {
                PlayerPrefs.SetFloat("best_record" + LevelDataScript.idlevel, newTime);
            }

            newRecordText.SetActive(true);

            wordBest.text = "";
            valueBest.text = "";
        }
        else
        {
            bestText.text = FormatTimeToText(bestTime);
        }

        // The run's time is submitted whether or not it beats the best.
        if (googlePlay)
        {
            googlePlay.SubmitScore(LevelDataScript.idlevel, newTime);
        }

        timerText.text = FormatTimeToText(newTime);
    }
    string FormatTimeToText(float time)
    {
        // Two decimals followed by localised string 36, in upper case. For example, 12.5 becomes
        // "12.50" plus that string.
        return (time.ToString("F2")+LanguageScript.get_string(36)).ToUpper();
    }

    public void Retry()
    {
        buttonRetry.SetActive(false);
    }

    /// <summary>
    /// Logs a Share event, then opens the Android share sheet with the store link and localised
    /// texts.
    /// </summary>
    public void Share()
    {
        Firebase.Analytics.Parameter[] shareParameters = {
                new Firebase.Analytics.Parameter("from", "level"),
            };

        Firebase.Analytics.FirebaseAnalytics.LogEvent("Share", shareParameters);
        Prime31.EtceteraAndroid.shareWithNativeShareIntent(LanguageScript.GetLowerString(123) + " https://play.google.com/store/apps/details?id=com.velvador.lilkraken", 
            LanguageScript.GetLowerString(145), LanguageScript.GetLowerString(74));
    }
}
