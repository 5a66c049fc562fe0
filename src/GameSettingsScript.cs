using UnityEngine;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameSettingsScript : MonoBehaviour {
        private static bool exist = false;

    private void Awake()
    {
        if (!exist)
        {
            exist = true;
            DontDestroyOnLoad(this);
        }
        else
        {
            DestroyImmediate(gameObject);
            return;
        }
        OnValueChange += NoNull;

        gold = ObscuredPrefs.GetInt("mygold", 0);
        diamond = ObscuredPrefs.GetInt("mydiamond", 10);
        life = ObscuredPrefs.GetInt("mylife", 20);

        seagull = ObscuredPrefs.GetInt("mySeagull", 1);
        TNT = ObscuredPrefs.GetInt("myTNT", 1);
        nitro = ObscuredPrefs.GetInt("myNitro", 1);

        shield = ObscuredPrefs.GetInt("nbrShield", 3);
        sleep = ObscuredPrefs.GetInt("nbrRemoveMonster", 3);
        speed = ObscuredPrefs.GetInt("nbrSpeed", 3);

        levelSeagull = ObscuredPrefs.GetInt("levelSeagull", 1);
        levelTNT = ObscuredPrefs.GetInt("levelTNT", 1);
        levelNitro = ObscuredPrefs.GetInt("levelNitro", 1);


        if (GameObject.Find("GooglePlayGames"))
        {
            googlePlay = GameObject.Find("GooglePlayGames").GetComponent<GooglePlayGamesScript>();
        }

	}
		
	void Start () {}

    void OnApplicationPause(bool paused)
    {
        if (paused)
        {
        }
    }

	//REMAIN
	int seagull = 1;
	int TNT = 1;
	int nitro = 1;

	int levelSeagull=1;
	int levelTNT =1;
	int levelNitro =1;

	public int lastLevel;
	int gold;
	int diamond;
	public int life;

	int shield;
	int sleep;
	int speed;

	public int medalGold;
	public int stars;

	public int[] levelUpRef;

	// Achiev
	public bool challenge;
	MedalReferenceScript medalReference;
	GooglePlayGamesScript googlePlay;



	public int GetCurrentSeagull(){
		if(MyLevelSeagull ==1)
			return seagull;
		else
		return seagull - allLevelBefore(MyLevelSeagull);
	}
	public int GetCurrentTNT(){
		if(MyLevelTNT ==1)
			return MyTNT;
		else
		return MyTNT - allLevelBefore(MyLevelTNT);
	}
	public int GetCurrentNitro(){
		if(MyLevelNitro ==1)
			return MyNitro;
		else
		return MyNitro - allLevelBefore(MyLevelNitro);
	}

	int allLevelBefore(int maxLevel){
		int lvl=0;
		for (int i =0; i <maxLevel-1; i++) {
			lvl += levelUpRef[i];
		}
		return lvl;
	}

	void NoNull(){}

	//GESTION DE LA SCENE
	//Quand on revient au menu
	void OnEnable()
	{
		SceneManager.sceneLoaded += OnLevelFinishedLoading;
	}
	void OnDisable()
	{
		SceneManager.sceneLoaded -= OnLevelFinishedLoading;
	}
	void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
	{
		if (scene.name == "menu") {
			
			MyMedalGold = 0;
			MyStars = 0;

			CountMedal();

			CountStars();
		}
	}

	// CountMedal
	void CountMedal(){
		medalReference = GameObject.Find ("MedalReference").GetComponent<MedalReferenceScript> ();
		for (int i= 1; i < 100; i++) {
			float playerTime = PlayerPrefs.GetFloat("best_record"+i,-1);
			int[] array = medalReference.GetTimer(i);
			if(array ==null)
				break;

			if (array!=null) {
				if(playerTime != -1 && playerTime <= array[2])
					MyMedalGold++;
			}
		}
	}


	//CountSTars
	void CountStars(){
		int level=0;
		for (int i= 1; i < 28; i++) {
			if(PlayerPrefs.GetInt( "level_"+i+"_"+level,0 )==1){
				MyStars++;
			}
			level ++;
			i--;
			if(level==3){
				i++;
				level=0;
			}
		}
		if (googlePlay) {
			if (MyStars >= 3)
				googlePlay.UnlockAchievement (GooglePlayGamesScript.achievements.stars_3);
			if (MyStars >= 50)
				googlePlay.UnlockAchievement (GooglePlayGamesScript.achievements.stars_50);
			if (MyStars >= 100)
				googlePlay.UnlockAchievement (GooglePlayGamesScript.achievements.stars_100);

		}	
	}


	public int MyMedalGold{
		get{return medalGold;}
		set{ medalGold =value;OnValueChange(); }
	}
	public int MyStars{
		get{return stars;}
		set{ stars =value;
			ObscuredPrefs.SetInt("stars",stars);
			OnValueChange();
			
		}
	}


	public int MyGold{
		get{ return gold;}
		set{ gold =value;
			
			ObscuredPrefs.SetInt("mygold",gold);

			OnValueChange(); 
			}
	}

	public int MyDiamond{
		get{ return diamond;}
		set{ diamond =value;
			
			ObscuredPrefs.SetInt("mydiamond",diamond);

			OnValueChange(); 
		}
	}

	public int MyLife{
		get{ return life;}
		set{ life =value;

			ObscuredPrefs.SetInt("mylife",life);

			OnValueChange(); 
		}
	}


	public int MySeagull{
		get{ return seagull;}
		set{ seagull =value;

			ObscuredPrefs.SetInt ("mySeagull", seagull);

			OnValueChange ();
		}
	}

	public int MyTNT{
		get{ return TNT;}
		set{ TNT =value;

			ObscuredPrefs.SetInt ("myTNT", TNT);

			OnValueChange ();
		}
	}

	public int MyNitro{
		get{ return nitro;}
		set{ nitro =value;

			ObscuredPrefs.SetInt ("myNitro", nitro);

			OnValueChange ();
		}
	}

	public int MyShield{
		get{ return shield;}
		set{ shield =value;
			
			ObscuredPrefs.SetInt("nbrShield",shield);

			OnValueChange(); 
		}
	}

	public int MySleep{
		get{ return sleep;}
		set{ sleep =value;
			
			ObscuredPrefs.SetInt("nbrRemoveMonster",sleep);

			OnValueChange(); 
		}
	}

	public int MySpeed{
		get{ return speed;}
		set{ speed =value;
			
			ObscuredPrefs.SetInt("nbrSpeed",speed);

			OnValueChange(); 
		}
	}

	public int MyLevelSeagull{
		get{ return levelSeagull;}
		set{ 
			levelSeagull =value;
			ObscuredPrefs.SetInt("levelSeagull",levelSeagull);
			
			OnValueChange(); 
		}
	}

	public int MyLevelTNT{
		get{ return levelTNT;}
		set{ levelTNT =value;
			
			ObscuredPrefs.SetInt("levelTNT",levelTNT);

			OnValueChange(); 
		}
	}

	public int MyLevelNitro{
		get{ return levelNitro;}
		set{ levelNitro =value;
			
			ObscuredPrefs.SetInt("levelNitro",levelNitro);

			OnValueChange(); 
		}
	}

	public delegate void RefreshValue();
	public static event RefreshValue OnValueChange;
}
