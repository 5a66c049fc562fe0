/*
 * Runs a daily offer of three cards. It keeps a deadline in PlayerPrefs and shows the time left.
 * When the deadline passes, it rolls three new cards, saves their names and raises the shop
 * notification, the challenge notification and PanelChallengeScript's new-day flag. While the
 * deadline holds, SameCard redisplays the saved cards. Awake loads the state, Start rolls a first
 * offer if none exists, and FixedUpdate keeps the promo countdown current.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class ShopCardsScript : MonoBehaviour {

	public Text timeShop;
	public Text timePromo;
	public GameObject notifShop;
	public GameObject notifChallenge;

	public OneCardScript[] cardsScript;

	private DateTime cardTime;


	/// <summary>
	/// Only card_a is tested, where -1 means no offer has been rolled yet.
	/// </summary>
	private int card_a;
	private int card_b;
	private int card_c;


	/*		cards 
	fly
	TNT
	nitro
	sleep
	shield
	speed
	*/
	private OneCardScript.card firstCard;
	private OneCardScript.card secondCard;
	private OneCardScript.card thirdCard;

	void Awake () {
		Reset();

	}

	/// <summary>
	/// Reloads the stored values and the deadline and restores the notification badges. It runs at
	/// Awake and again on resume.
	/// </summary>
	private void Reset(){
		card_a = PlayerPrefs.GetInt("card_a", -1);
		card_b = PlayerPrefs.GetInt("card_b", -1);
		card_c = PlayerPrefs.GetInt("card_c", -1);
		RefreshTimer();
		if(PlayerPrefs.GetInt("notifShop", 0) == 1) notifShop.SetActive(true);
		if(PlayerPrefs.GetInt("notifChallenge", 0) == 1) notifChallenge.SetActive(true);

	}

	private void NewCard(){
		PlayerPrefs.DeleteKey("cardTime");
		// PanelChallengeScript.Refresh sees this 1 and clears its tier flags.
		PlayerPrefs.SetInt("newDayChallenge", 1);

		int hours = 24 - DateTime.Now.Hour - 1;
		int minutes = 60 - DateTime.Now.Minute - 1;
		int seconds = 60 - DateTime.Now.Second;

		// With the key deleted, this yields the coming midnight. For example, at 09:15:40 it adds
		// 14 h 44 min 20 s.
		cardTime = ReadTimestamp("cardTime", UnbiasedTime.Instance.Now().
			AddHours(hours).
			AddMinutes(minutes).
			AddSeconds(seconds));
		WriteTimestamp("cardTime", cardTime);

		PlayerPrefs.SetInt("card_a",  UnityEngine.Random.Range(0, 100));
		PlayerPrefs.SetInt("card_b",  UnityEngine.Random.Range(0, 100));
		PlayerPrefs.SetInt("card_c",  UnityEngine.Random.Range(0, 100));
		card_a = PlayerPrefs.GetInt("card_a", -1);
		card_b = PlayerPrefs.GetInt("card_b", -1);
		card_c = PlayerPrefs.GetInt("card_c", -1);
		// Slots must be rolled in this order, because slot 1 is compared with firstCard and slot 2
		// with secondCard.
		ResetCard(0);
		ResetCard(1);
		ResetCard(2);


		PlayerPrefs.SetInt("notifShop", 1);
		notifShop.SetActive(true);
		PlayerPrefs.SetInt("notifChallenge", 1);
		notifChallenge.SetActive(true);
	}

	void Start () {
		// No offer stored yet, so the first one is rolled now.
		if(card_a == -1){
			NewCard();
		}

		RefreshText();
	}

	/// <summary>
	/// Uses the same midnight default as NewCard, but keeps a stored deadline when one exists.
	/// </summary>
	private void RefreshTimer(){
		int hours = 24 - DateTime.Now.Hour - 1;
		int minutes = 60 - DateTime.Now.Minute - 1;
		int seconds = 60 - DateTime.Now.Second;

		cardTime = ReadTimestamp("cardTime", UnbiasedTime.Instance.Now().
			AddHours(hours).
			AddMinutes(minutes).
			AddSeconds(seconds));
	}

	void OnApplicationPause(bool paused) {
		if (paused) {
			WriteTimestamp("cardTime", cardTime);
		}else{
			// On resume, the stored cards, deadline and badges are reloaded.
			Reset();
			RefreshTimer();
		}
	}

	void OnApplicationQuit(){
		WriteTimestamp("cardTime", cardTime);
	}
	
	/// <summary>
	/// Shows hours and minutes left in the shop, and also seconds in the promo text. At or past the
	/// deadline, it rolls new cards instead, which also sets the next deadline.
	/// </summary>
	public void RefreshText(){

		TimeSpan deltaTime = cardTime - UnbiasedTime.Instance.Now();

		if(deltaTime.TotalSeconds > 0){
			timeShop.text = deltaTime.Hours + LanguageScript.GetLowerString(34) + " " + deltaTime.Minutes + LanguageScript.GetLowerString(35);
			timePromo.text = deltaTime.Hours +  LanguageScript.GetLowerString(34) + " " + deltaTime.Minutes + LanguageScript.GetLowerString(35) +
				" " + deltaTime.Seconds + LanguageScript.GetLowerString(36);
			SameCard();
		}else{
			NewCard();
		}
	}

	/// <summary>
	/// Runs every physics step. It updates only the promo countdown and leaves card rollover to
	/// RefreshText.
	/// </summary>
	public void RefreshPromo(){
		TimeSpan deltaTime = cardTime - UnbiasedTime.Instance.Now();

		if(deltaTime.TotalSeconds > 0){
			timePromo.text = deltaTime.Hours +  LanguageScript.GetLowerString(34) + " " + deltaTime.Minutes +  LanguageScript.GetLowerString(35) +
				" " + deltaTime.Seconds +  LanguageScript.GetLowerString(36);
		}
	}

	/// <summary>
	/// Each slot rolls 0 to 99 against its own odds. Slot 0 is 30% fly, 30% TNT and 40% nitro. Slot
	/// 1 is 29% fly, 28% TNT, 28% nitro and 5% each for shield, sleep and speed. Slot 2 is 30%
	/// shield, 30% sleep and 40% speed.
	/// </summary>
	private void ResetCard(int pos){

		/* 
		 * first 30% fly, 30% TNT, 40% nitro
		*	fly
		*	TNT
		*	nitro
		*	sleep
		*	shield
		*	speed
		*/

		OneCardScript.card tmpCard = OneCardScript.card.fly;

		if(pos == 0){
			int roll = UnityEngine.Random.Range(0, 100);
			if(roll < 30){
				tmpCard = OneCardScript.card.fly;
			}else if(roll < 60){
				tmpCard = OneCardScript.card.tnt;
			}else{
				tmpCard = OneCardScript.card.nitro;
			}

			firstCard = tmpCard;

		}

		if(pos == 1){
			int roll = UnityEngine.Random.Range(0, 100);

			if(roll < 29){
				tmpCard = OneCardScript.card.fly;
			}else if(roll < 57){
				tmpCard = OneCardScript.card.tnt;
			}else if(roll < 85){
				tmpCard = OneCardScript.card.nitro;
			}else if(roll < 90){
				tmpCard = OneCardScript.card.shield;
			}else if(roll < 95){
				tmpCard = OneCardScript.card.sleep;
			}else{
				tmpCard = OneCardScript.card.speed;
			}

			secondCard = tmpCard;
			// A slot-1 card equal to slot 0's card is rolled again by recursion. The return skips
			// the writes below, so only the final roll is saved and shown.
			if(secondCard == firstCard) {
				ResetCard(1);
				return;
			}
			PlayerPrefs.SetString("secondCard", secondCard.ToString());
		}

		if(pos == 2){
			int roll = UnityEngine.Random.Range(0, 100);
			if(roll < 30){
				tmpCard = OneCardScript.card.shield;
			}else if(roll < 60){
				tmpCard = OneCardScript.card.sleep;
			}else {
				tmpCard = OneCardScript.card.speed;
			}
			thirdCard = tmpCard;
			// Slot 2 only needs to avoid slot 1's card, because its options never include slot 0's
			// cards.
			if(thirdCard == secondCard ) {
				ResetCard(2);
				return;
			}

			PlayerPrefs.SetString("thirdCard", thirdCard.ToString());

		}

		// Written for every slot, and it always holds the slot-0 roll.
		PlayerPrefs.SetString("firstCard", firstCard.ToString());

		cardsScript[pos].ResetCard(tmpCard);
	}


	/// <summary>
	/// A missing name falls back to fly.
	/// </summary>
	private void SameCard(){
		string stFirst = PlayerPrefs.GetString("firstCard", "fly");
		string stSecond = PlayerPrefs.GetString("secondCard", "fly");
		string stThird = PlayerPrefs.GetString("thirdCard", "fly");
		cardsScript[0].SameCard(StringToCard(stFirst));
		cardsScript[1].SameCard(StringToCard(stSecond));
		cardsScript[2].SameCard(StringToCard(stThird));
	}

	public void StopNotif(){
		PlayerPrefs.SetInt("notifShop", 0);
		notifShop.SetActive(false);

		RefreshText();
	}


	void FixedUpdate(){
		RefreshPromo();
	}

	private System.DateTime ReadTimestamp(string key, System.DateTime defaultValue)
	{
		long tmp = Convert.ToInt64(PlayerPrefs.GetString(key, "0"));

		if (tmp == 0)
		{
			return defaultValue;
		}
		return System.DateTime.FromBinary(tmp);
	}

	private void WriteTimestamp(string key, System.DateTime time)
	{
		PlayerPrefs.SetString(key, time.ToBinary().ToString());
	}

	/// <summary>
	/// Matches the names produced by the enum's ToString. An unknown name gives fly.
	/// </summary>
	private OneCardScript.card StringToCard(string str){
		OneCardScript.card res = OneCardScript.card.fly;
		if(str == "fly") res = OneCardScript.card.fly;
		if(str == "tnt") res = OneCardScript.card.tnt;
		if(str == "nitro") res = OneCardScript.card.nitro;
		if(str == "life") res = OneCardScript.card.life;
		if(str == "shield") res = OneCardScript.card.shield;
		if(str == "sleep") res = OneCardScript.card.sleep;
		if(str == "speed") res = OneCardScript.card.speed;

		return res;
	}

}
