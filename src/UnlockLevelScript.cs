using UnityEngine;
using Firebase.Analytics;
using UnityEngine.UI;

public class UnlockLevelScript : MonoBehaviour {

	public Text textPrice;
	GameSettingsScript settings;
	public GameObject mainGO;

	public Color redColor;
	Animator myAnimator;

	public LevelUnlockManagerScript unlockManager;
	int level;
	public GameObject unlockGO;
	public GameObject loadGO;
	public MenuManagerScript menuManager;

	AdsManagerScript adsManager;


	void Awake(){
		settings = GameObject.Find ("GameSettings").GetComponent<GameSettingsScript> ();
		myAnimator  = mainGO.GetComponent<Animator>();
		adsManager = GameObject.Find ("AdsManager").GetComponent<AdsManagerScript>();
	}

	void Start(){
		PanelManagerScript.OnEscape += Close;
	}
	void OnDestroy(){
		PanelManagerScript.OnEscape -= Close;
	}
	
	
	float multi = 1;
	public void Show(int value){
		myAnimator.Play ("popUpPanelUpgrade",0,0);
		level = value;
		if (value % 4 == 0)
			multi = 2;
		else
			multi = 1;
		textPrice.text = ""+ (12*multi);
		if (settings.MyDiamond < 12*multi) {
			textPrice.color = redColor;
		}
		else{
			textPrice.color = Color.white;
		}
		mainGO.SetActive (true);
		CheckVideo ();
	}

	public void Close(){
		loadGO.SetActive (true);
		unlockGO.SetActive (false);
		mainGO.SetActive (false);
		CancelInvoke ();
	}



	public void CheckVideo (){
		if (adsManager.IsRewardedReady()) {
			loadGO.SetActive (false);
			unlockGO.SetActive (true);
		}
		else {
			loadGO.SetActive (true);
			unlockGO.SetActive (false);
		}
		Invoke ("CheckVideo", 0.5f);
	}

	public void LaunchVideo(){
		loadGO.SetActive (true);
		unlockGO.SetActive (false);
		adsManager.ShowRewardedUnlock (this);
	}

	public void ForceBuy(){
		unlockManager.ForceUnlock (level);
		Close ();
		if (level % 4 == 0) {
			if(!LanguageScript.chinese)
				FirebaseAnalytics.LogEvent ("rewarded_unlock_boss");
		}
		else {
			if(!LanguageScript.chinese)
				FirebaseAnalytics.LogEvent ("rewarded_unlock_level");
		}
		if(!LanguageScript.chinese)
			FirebaseAnalytics.LogEvent ("rewarded_video");
	}

	public void Buy(){
		if (settings.MyDiamond >= 12 * multi) {
			unlockManager.ForceUnlock (level);
			textPrice.color = redColor;
			settings.MyDiamond -= (int)(12 * multi);
			Close ();

			if (level % 4 == 0) {
				Firebase.Analytics.Parameter[] levelUnlockBoss = {
					new Firebase.Analytics.Parameter ("level", level)
				};
				if(!LanguageScript.chinese)
					FirebaseAnalytics.LogEvent ("emerald_unlock_boss", levelUnlockBoss);
			} else {
				Firebase.Analytics.Parameter[] levelUnlock = {
					new Firebase.Analytics.Parameter ("level", level)
				};
				if(!LanguageScript.chinese)
					FirebaseAnalytics.LogEvent ("emerald_unlock_level", levelUnlock);
			}
			
		} 
		else 
			{
				menuManager.GoShopGems();
				Close ();
		}
	}


}
