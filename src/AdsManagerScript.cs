using UnityEngine;
using GoogleMobileAds.Api;
using System;
using Firebase.Analytics;


public class AdsManagerScript : MonoBehaviour {

	public enum Rewarded { level, rez,boost };
	Rewarded currRewarded;

	private static string ZENVATRA_ADMOB = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
	private static string DALDADOR_ADMOB = "YOUR_ADMOB_PARTNER_UNIT_ID";
	
	private static string ZENVATRA_REWARDED = "YOUR_ADMOB_REWARDED_UNIT_ID";
	private static string DALDADOR_REWARDED = "YOUR_ADMOB_PARTNER_UNIT_ID";
	
	private static string ZENVATRA_UNITY_ADS = "video";
	private static string DALDADOR_UNITY_ADS = "daldadorPlacement";
	 
	// si on lance la pub interstitielle trop tot
	private int time_between_two_ads = 4 ;

	private static int startTime = 0;
	private static bool exist;

	GameSettingsScript settings;
	bool interstitialEvent;


	void Awake(){
		if(!exist){
			exist = true;
			DontDestroyOnLoad(this.gameObject);
		}
		else{
			DestroyImmediate(this.gameObject);
			return;
		}
		time_between_two_ads = 60;
	}

	void Start() {
		DefineDaldador();
	}


	string rewardedString=string.Empty;
	void DefineDaldador(){
		if(PlayerPrefs.GetInt("isDaldador",0)==1){
			daldador =true;
			unityAds =DALDADOR_UNITY_ADS;
			rewardedString = DALDADOR_REWARDED;
			print("daldador");
		}
		else{
			rewardedString = ZENVATRA_REWARDED;
			daldador =false;
			unityAds =ZENVATRA_UNITY_ADS;
			print("pas daldador");
		}
		if(PlayerPrefs.GetInt("tutoFinish",0)==1){
			reloadAds();
			RequestRewardBasedVideo();
		}
	}

	public void reloadAds(){
		RequestInterstitial(daldador ? DALDADOR_ADMOB : ZENVATRA_ADMOB);
	}


	string unityAds=string.Empty;

	bool daldador;
	InterstitialAd interstitial ;

	private void RequestInterstitial(string unitId){
		#if UNITY_ANDROID
		string adUnitId = unitId;
		#else
		string adUnitId = "unexpected_platform";
		#endif
		
		// Initialize an InterstitialAd.
		interstitial = new InterstitialAd(adUnitId);
		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();
		
		// Load the interstitial with the request.
		interstitial.LoadAd( request);
		interstitial.OnAdFailedToLoad  += Interstitial_OnAdFailedToLoad;
	} 

	void Interstitial_OnAdFailedToLoad (object sender, AdFailedToLoadEventArgs e)
	{
	}



	bool rewardBasedEventHandlersSet;
	RewardBasedVideoAd rewardBasedVideo;

	UnlockLevelScript unlockLevel;
	PanelRezScript panelRez;
	PanelBoostScript panelBoost;


	bool pauseAvailable;
	PanelPauseScript panelPauseScript;
	public void DefinePausePanel(PanelPauseScript panel){
		pauseAvailable = true;
		panelPauseScript = panel;
	}

	void CancelPause(){
		if(pauseAvailable && panelPauseScript !=null)
			panelPauseScript.canPause = false;
	}

	public void RemovePause(){
		pauseAvailable = false;
	}

	public void RequestRewardBasedVideo()
	{
		#if UNITY_ANDROID
		string adUnitId = rewardedString;
		#else
		string adUnitId = "unexpected_platform";
		#endif
		
		this.rewardBasedVideo = RewardBasedVideoAd.Instance;
		AdRequest request = new AdRequest.Builder().Build();
		rewardBasedVideo.LoadAd(request, adUnitId);
		
		if (!rewardBasedEventHandlersSet) {
			rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
			rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
			rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
			rewardBasedEventHandlersSet = true;
		}
	}

	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		if(currRewarded ==Rewarded.level)
			unlockLevel.ForceBuy();

		if(currRewarded ==Rewarded.rez)
			panelRez.ForceRez();

		if(currRewarded ==Rewarded.boost)
			panelBoost.RewardBoost();

		RequestRewardBasedVideo();
	}
	public void HandleRewardBasedVideoFailedToLoad(object sender, EventArgs args)
	{
		rewardBasedVideo = null;

		RequestRewardBasedVideo();
	}

	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		if(currRewarded ==Rewarded.level)
			unlockLevel.Close();

		RequestRewardBasedVideo();
	}

	public bool IsRewardedReady (){

		if(rewardBasedVideo ==null)
			return false;
		else
			return rewardBasedVideo.IsLoaded();
	}

	public void ShowRewardedUnlock(UnlockLevelScript unlock){
		unlockLevel = unlock;
		ShowRewarded(Rewarded.level);
	}

	public void ShowRez(PanelRezScript rez){
		panelRez = rez;
		ShowRewarded(Rewarded.rez);
	}

	public void ShowBoost(PanelBoostScript boost){
		panelBoost = boost;
		ShowRewarded(Rewarded.boost);
	}

	void ShowRewarded(Rewarded kind){
		currRewarded = kind;
		if(IsRewardedReady()){
			CancelPause();
			rewardBasedVideo.Show();
		}
	}

	public void ShowAd(){
		if(PlayerPrefs.GetInt("deviceSystemXY",0) != 42 && interstitial != null && interstitial.IsLoaded() && Time.time >= startTime + time_between_two_ads){
			startTime = (int)Time.time;
			interstitial.Show();
			reloadAds();
		}
	}

}
