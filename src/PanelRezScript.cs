using UnityEngine;
using Firebase.Analytics;
using UnityEngine.UI;

public class PanelRezScript : MonoBehaviour {

	public GameObject mainGO;
	public Image circle;
	public GameObject priceGO;
	public GameObject freeGO;
	public PanelGemsScript panelGems;

	public static bool isShow= false;
	public Animator animatorCircle;
	float animationTime;

	Animator myAnimator;
	LevelDataScript levelData;
	PlayerController playerController;
	Transform PlayerTransform;
	public MeshRenderer[] meshRenderer;
	public Transform[] allRespawn;

	public Animator arrowHelpAnim;

	public GameObject emeraldRez;
	public GameObject rewardedRez;

	float currSize = 1;

	void Awake(){
		myAnimator = mainGO.GetComponent<Animator> ();
		levelData = GameObject.Find ("LevelData").GetComponent<LevelDataScript> ();
		playerController = GameObject.Find ("Voulpy").GetComponent<PlayerController> ();
		PlayerTransform = playerController.transform;
		settings = GameObject.Find ("GameSettings").GetComponent<GameSettingsScript> ();
		meshRenderer = GameObject.Find ("AllRespawn").GetComponentsInChildren<MeshRenderer> ();
		allRespawn = new Transform[meshRenderer.Length];
		for (int i =0; i <meshRenderer.Length; i++) {
			allRespawn [i] = meshRenderer [i].transform;
		}

		if( PlayerPrefs.GetInt("freeRez",1)==1 ){
			if(LevelDataScript.idlevel ==2)
				tutoRez = true;
			freeRez = true;
		}
		
		adsManager = GameObject.Find ("AdsManager").GetComponent<AdsManagerScript>();
	}

	void Start () {
		myAnimator.Play ("hidePanel",0,0);
		if (PlayerPrefs.GetInt ("tutoFinish", 0)==0) {
			rezAuto = true;
		}
	}

	public PanelPauseScript panelPause;

	public void CancelAll(){
		CancelInvoke ();
	}
	bool rezAuto ;
	GameSettingsScript settings ;
	bool freeRez;
	bool tutoRez;
	AdsManagerScript adsManager;

	public void Show(){
		// Check bouton rewarded
		if (adsManager.IsRewardedReady () && !freeRez) {
			rewardedRez.SetActive (true);
			emeraldRez.SetActive (false);
		}
		else {
			rewardedRez.SetActive (false);
			emeraldRez.SetActive (true);
		}
		
		if (rezAuto) {
			Invoke ("LateRez", 2f);
		}
		else
		 if (levelData.TimerStart && levelData.GetTime () > 0) {
			isShow = true;
			Invoke ("LateShow", 0.65f);
		} else {
			levelData.ValidDeath ();
			playerController.FasterRez ();
		}
	}

	public void LateRez(){
		RezMe ();
	}

	static int countHide=0;

	void LateShow(){
		animatorCircle.enabled = true;
		animatorCircle.Play ("turnCircle", 0, 0);
		myAnimator.Play ("popUpPanelUpgrade",0,0);


		currSize = 1;
		animationTime = 0;
		Invoke ("Hide", 3);
		if(tutoRez)
			arrowHelpAnim.Play("arrowForceUse");
		if (freeRez) {
			priceGO.SetActive (false);
			freeGO.SetActive (true);
		} else {
			priceGO.SetActive (true);
			freeGO.SetActive (false);
		}
	}


	public void RewardedAds(){
		adsManager.ShowRez (this);
	}

	public void ForceRez(){
		panelPause.Close ();
		if(!LanguageScript.chinese)
			FirebaseAnalytics.LogEvent ("rewarded_rez");
		if(!LanguageScript.chinese)
			FirebaseAnalytics.LogEvent ("rewarded_video");
		CancelInvoke ();
		myAnimator.Play ("hidePanel",0,0);
		isShow = false;
		playerController.ForceRez (FindNearest ());
	}

	public void RezMe(){
		if (settings.MyDiamond >= 3 || freeRez) {
			if (!freeRez) {
				settings.MyDiamond -= 3;
				Firebase.Analytics.Parameter[] revivalEmerald = {
					new Firebase.Analytics.Parameter ("level", ""+LevelDataScript.idlevel)
				};
				if(!LanguageScript.chinese)
					FirebaseAnalytics.LogEvent ("emerald_rez",revivalEmerald);
			}
			if(tutoRez)
				arrowHelpAnim.Play("arrowTutoHide");
			CancelInvoke ();
			myAnimator.Play ("hidePanel",0,0);
			isShow = false;
			playerController.ForceRez (FindNearest ());
			Firebase.Analytics.Parameter[] revival = {
				new Firebase.Analytics.Parameter ("level", ""+LevelDataScript.idlevel)
			};
			if(!LanguageScript.chinese)
				FirebaseAnalytics.LogEvent ("Rez",revival);
		} else {
			panelGems.Show();
		}
	}

	Vector3 FindNearest(){
		Vector3 target=Vector3.zero;
		float thisDistance;
		float lastDistance=-1;
		for (int i =0; i <allRespawn.Length; i++) {
				thisDistance =(allRespawn[i].position - PlayerTransform.position).magnitude;
				if(target ==Vector3.zero || lastDistance > thisDistance ){
					lastDistance = thisDistance;
					target = allRespawn[i].position;
				}
		}
		return target;
	}

	public void Hide(){
		if (!isShow)
			return;
		if (tutoRez)
			arrowHelpAnim.Play ("arrowTutoHide");
		
		countHide++;
		if (countHide >= 3 && adsManager)
			adsManager.ShowAd ();
	
			animatorCircle.enabled = false;
			isShow = false;
			myAnimator.Play ("hidePanel",0,0);
			levelData.ValidDeath();
	}
}
