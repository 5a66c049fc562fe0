/*
 * Drives a daily challenge panel. Refresh picks today's level and reward kind, restores tiers
 * already won, pays newly reached tiers and fills a daily leaderboard. Tier progress comes from
 * PlayerPrefs: lastChallenge is read as a tier index, and newDayChallenge, which ShopCardsScript
 * sets when its daily cards roll over, clears the tier flags. Rewards are paid by a delayed
 * coroutine whose currency follows the weekday, matching the icons DefineReward shows.
 * LaunchChallenge then loads the chosen level with the challenge flag set on the shared settings.
 */
using UnityEngine;
using System.Collections;
using GooglePlayGames.BasicApi;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using Firebase.Analytics;

public class PanelChallengeScript : MonoBehaviour {

	public Text levelText;
	public Text raking_name;
	public Text ranking_time;
	/// <summary>
	/// valueRewards, spriteRewards, allValid, allGoRewards and allAnim are all indexed by tier: 0
	/// is wood, 1 is iron and 2 is gold.
	/// </summary>
	public Text[] valueRewards;
	public Image[] spriteRewards;
	public GameObject loading;
	public Slider slider;
	public Image[] imageLevel;
	public GameObject[] allValid;
	public GameObject[] allGoRewards;
	public Animator[] allAnim;
	//score & name & pos
	public Text[] rankingPos;
	public Text[] rankingName;
	public Text[] rankingScore;
	//assign in inspector
	public int[] goldRewards;
	/// <summary>
	/// These per-tier amounts use the same indexing as the tier arrays. cardsRewards pays on card
	/// days and boostRewards on boost days.
	/// </summary>
	public int[] cardsRewards;
	public int[] boostRewards;
	public GameObject notifChallenge;

	GooglePlayGamesScript googlePlay;
	int currLevel;
	GameSettingsScript settings;
	GameCenterScript gameCenter;


	void Awake () {

		settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
		googlePlay = GameObject.Find("GooglePlayGames").GetComponent<GooglePlayGamesScript>();
		// currLevel stays 1 until Refresh runs DefineLevel, so LaunchChallenge without a prior
		// Refresh loads level 1.
		currLevel = 1;
	}

	void Start () {
	}

	public void Refresh(){
		notifChallenge.SetActive(false);
		PlayerPrefs.SetInt("notifChallenge", 0);
		slider.value = 0;

		//WAIT A NIGHT
		if (PlayerPrefs.GetInt("newDayChallenge", 1) == 1){
			// Runs once per new day. It clears all three tier flags and sets the stored progress
			// to -1, so the day's tiers can be won again.
			PlayerPrefs.SetInt("newDayChallenge", 0);
			PlayerPrefs.SetInt("rewardWood", 0);
			PlayerPrefs.SetInt("rewardIron", 0);
			PlayerPrefs.SetInt("rewardGold", 0);
			PlayerPrefs.SetInt("lastChallenge", -1); //reset timer
		}
		
		DefineReward();
		DefineLevel();
		levelText.text = LanguageScript.get_string(7) + " " + currLevel;

		//VERIF DEJA VALIDé
		int timer = PlayerPrefs.GetInt("lastChallenge", -1);
		// This first pass only restores the display of tiers already paid. The slider keeps the
		// value of the highest one, so wood and iron paid leaves it at 48.8.
		if(PlayerPrefs.GetInt("rewardWood", 0) == 1){
			allValid[0].SetActive(true);
			slider.value = 11.7f;
			allGoRewards[0].SetActive(false);
		}
		if(PlayerPrefs.GetInt("rewardIron", 0) == 1){
			allValid[1].SetActive(true);
			allGoRewards[1].SetActive(false);
			slider.value = 48.8f;
		} 
		if(PlayerPrefs.GetInt("rewardGold", 0) == 1){
			allValid[2].SetActive(true);
			allGoRewards[2].SetActive(false);
			slider.value = 100;
		}

		// This second pass pays tiers that are reached but not yet flagged. Each flag is saved
		// before its coroutine starts, so a later Refresh will not pay the same tier again. For
		// example, timer 1 with nothing flagged pays wood and then iron, each through its own
		// coroutine.
		if(timer >=0 && PlayerPrefs.GetInt("rewardWood", 0) == 0){
			PlayerPrefs.SetInt("rewardWood", 1);
			allValid[0].SetActive(true);
			slider.value = 11.7f;
			StartCoroutine("Reward", 0);
			var parameters = new [] {
				new Parameter("boost", "shield")
			};
			// Analytics events are skipped whenever LanguageScript.chinese is set.
			if(!LanguageScript.chinese) FirebaseAnalytics.LogEvent("challenge_wood", parameters);
		}
		if(timer >=1 && PlayerPrefs.GetInt("rewardIron", 0) == 0){
			PlayerPrefs.SetInt("rewardIron", 1);
			allValid[1].SetActive(true);
			slider.value = 48.8f;
			StartCoroutine("Reward", 1);
			var parameters = new [] {
				new Parameter("boost", "shield")
			};
			if(!LanguageScript.chinese) FirebaseAnalytics.LogEvent("challenge_iron", parameters);
		}
		// Gold needs the stored value to be exactly 2, while the lower tiers accept anything at or
		// above their index.
		if(timer == 2 && PlayerPrefs.GetInt("rewardGold", 0) == 0){
			PlayerPrefs.SetInt("rewardGold", 1);
			allValid[2].SetActive(true);
			slider.value = 100;
			StartCoroutine("Reward", 2);
			var parameters = new [] {
				new Parameter("boost", "shield")
			};
			if(!LanguageScript.chinese) FirebaseAnalytics.LogEvent("challenge_gold", parameters);
		}

		// The leaderboard is filled for today's level, using daily scores.
		googlePlay.ShowMiniBoard(currLevel, LeaderboardTimeSpan.Daily, rankingPos, rankingName, rankingScore);

	}

	/// <summary>
	/// Waits one second, enables the tier's animation and adds that tier's amount to the weekday's
	/// stock. Monday pays gold, Tuesday TNT, Wednesday sleep, Thursday nitro, Friday shield and
	/// Saturday seagull, and Sunday falls to the last branch, speed.
	/// </summary>
	IEnumerator Reward(int value){
		yield return new WaitForSeconds(1);
		// The weekday is read again here when the reward is paid, rather than reused from
		// DefineReward.
		string day = UnbiasedTime.Instance.Now().DayOfWeek.ToString();
		allAnim[value].enabled = true;
		print("rewwwwaaaard " + day);
		if(day == DayOfWeek.Monday.ToString()){
			settings.MyGold += goldRewards[value];
		}else if(day == DayOfWeek.Tuesday.ToString()){
			settings.MyTNT += cardsRewards[value];
		}else if(day == DayOfWeek.Wednesday.ToString()){
			settings.MySleep += boostRewards[value];
		}else if(day == DayOfWeek.Thursday.ToString()){
			settings.MyNitro += cardsRewards[value];
		}else if(day == DayOfWeek.Friday.ToString()){
			settings.MyShield += boostRewards[value];
		}else if(day == DayOfWeek.Saturday.ToString()){
			settings.MySeagull += cardsRewards[value];
		}else{
			settings.MySpeed += boostRewards[value];
		}
	}


	/// <summary>
	/// Logs the launch, stores the level and the challenge flag on settings, shows the loading
	/// overlay and loads the scene named level_ plus the number, for example level_9.
	/// </summary>
	public void LaunchChallenge(){
		var parameters = new [] {
			new Parameter("boost", "shield")
		};
		if(!LanguageScript.chinese) FirebaseAnalytics.LogEvent("challenge_launch", parameters);

		settings.lastLevel = currLevel;
		settings.challenge = true;
		GC.Collect();
		loading.SetActive(true);
		SceneManager.LoadScene("level_" + currLevel);

	}

	void DefineLevel(){
		// Maps the day of the month to a level on a 12-day cycle, and every day from 1 to 31
		// matches one branch. For example, day 15 gives level 9 and day 31 gives level 10.
		int today = UnbiasedTime.Instance.Now().Day;

		//1 | 13 | 25
		if(today == 1 || today == 13 || today == 25){
			currLevel = 1;
		//2 | 14 | 26
		}else if(today == 2 || today == 14 || today == 26){
			currLevel = 5;
		//3 | 15 | 27
		}else if(today == 3 || today == 15 || today == 27){
			currLevel = 9;
		//4 | 16 | 28
		}else if(today == 4 || today == 16 || today == 28){
			currLevel = 4;
		//5 | 17 | 29
		}else if(today == 5 || today == 17 || today == 29){
			currLevel = 2;
		//6 | 18 | 30
		}else if(today == 6 || today == 18 || today == 30){
			currLevel = 6;
		//7 | 19 | 31
		}else if(today == 7 || today == 19 || today == 31){
			currLevel = 10;
		//8 | 20
		}else if(today == 8 || today == 20){
			currLevel = 8;
		//9 | 21
		}else if(today == 9 || today == 21){
			currLevel = 3;
		//10 | 22
		}else if(today == 10 || today == 22){
			currLevel = 7;
		//11 | 23
		}else if(today == 11 || today == 23){
			currLevel = 11;
		//12 | 24
		}else if(today == 12 || today == 24){
			currLevel = 12;
		}

		// Levels divisible by 4 (4, 8 and 12) all use the sprite named "04". Other levels use a
		// two-digit name, so 9 gives "09" and 11 gives "11".
		if(currLevel % 4 == 0){
			imageLevel[0].sprite = Resources.Load<Sprite>("04");
			imageLevel[1].sprite = Resources.Load<Sprite>("04");
		}else{
			if(currLevel < 10){
				imageLevel[0].sprite = Resources.Load<Sprite>("0" + currLevel);
				imageLevel[1].sprite = Resources.Load<Sprite>("0" + currLevel);
			}else{
				imageLevel[0].sprite = Resources.Load<Sprite>("" + currLevel);
				imageLevel[1].sprite = Resources.Load<Sprite>("" + currLevel);
			}
		}
	}

	/// <summary>
	/// Sets all three tier icons to the weekday's reward kind and the labels to the matching
	/// amounts. For example, on Tuesday with cardsRewards {1, 3, 5} the labels read x1, x3 and x5.
	/// Sunday takes the final branch.
	/// </summary>
	void DefineReward(){
		string dayOfWeek = UnbiasedTime.Instance.Now().DayOfWeek.ToString();

		if(dayOfWeek == DayOfWeek.Monday.ToString()){
			spriteRewards[0].sprite = Resources.Load<Sprite>("coin");
			spriteRewards[1].sprite = Resources.Load<Sprite>("coin");
			spriteRewards[2].sprite = Resources.Load<Sprite>("coin");

			valueRewards[0].text = "x" + goldRewards[0];
			valueRewards[1].text = "x" + goldRewards[1];
			valueRewards[2].text = "x" + goldRewards[2];
		}else if(dayOfWeek == DayOfWeek.Tuesday.ToString()){ 
			spriteRewards[0].sprite = Resources.Load<Sprite>("tnt");
			spriteRewards[1].sprite = Resources.Load<Sprite>("tnt");
			spriteRewards[2].sprite = Resources.Load<Sprite>("tnt");

			valueRewards[0].text = "x" + cardsRewards[0];
			valueRewards[1].text = "x" + cardsRewards[1];
			valueRewards[2].text = "x" + cardsRewards[2];
		}else if(dayOfWeek == DayOfWeek.Wednesday.ToString()){
			spriteRewards[0].sprite = Resources.Load<Sprite>("sleep");
			spriteRewards[1].sprite = Resources.Load<Sprite>("sleep");
			spriteRewards[2].sprite = Resources.Load<Sprite>("sleep");

			valueRewards[0].text = "x" + boostRewards[0];
			valueRewards[1].text = "x" + boostRewards[1];
			valueRewards[2].text = "x" + boostRewards[2];
		}else if(dayOfWeek == DayOfWeek.Thursday.ToString()){
			spriteRewards[0].sprite =Resources. Load<Sprite>("nitro");
			spriteRewards[1].sprite = Resources.Load<Sprite>("nitro");
			spriteRewards[2].sprite = Resources.Load<Sprite>("nitro");

			valueRewards[0].text = "x" + cardsRewards[0];
			valueRewards[1].text = "x" + cardsRewards[1];
			valueRewards[2].text = "x" + cardsRewards[2];
		}else if(dayOfWeek == DayOfWeek.Friday.ToString()){
			spriteRewards[0].sprite = Resources.Load<Sprite>("shield");
			spriteRewards[1].sprite = Resources.Load<Sprite>("shield");
			spriteRewards[2].sprite = Resources.Load<Sprite>("shield");

			valueRewards[0].text = "x" + boostRewards[0];
			valueRewards[1].text = "x" + boostRewards[1];
			valueRewards[2].text = "x" + boostRewards[2];
		}else if(dayOfWeek == DayOfWeek.Saturday.ToString()){
			spriteRewards[0].sprite = Resources.Load<Sprite>("fly");
			spriteRewards[1].sprite = Resources.Load<Sprite>("fly");
			spriteRewards[2].sprite = Resources.Load<Sprite>("fly");

			valueRewards[0].text = "x" + cardsRewards[0];
			valueRewards[1].text = "x" + cardsRewards[1];
			valueRewards[2].text = "x" + cardsRewards[2];
		}else{
			spriteRewards[0].sprite = Resources.Load<Sprite>("speed");
			spriteRewards[1].sprite = Resources.Load<Sprite>("speed");
			spriteRewards[2].sprite = Resources.Load<Sprite>("speed");

			valueRewards[0].text = "x" + boostRewards[0];
			valueRewards[1].text = "x" + boostRewards[1];
			valueRewards[2].text = "x" + boostRewards[2];
		}

	}
}
