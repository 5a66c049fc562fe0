/*
 * Runs the shop panel: it shows a promotion section once a stored start time has passed, and it
 * sells gold for diamonds. The start time is a DateTime kept in PlayerPrefs as a binary string and
 * saved on pause and on quit. ActivatePromo sets the static promoOn flag, enlarges the shop
 * content and reveals the promo views.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;
using System;

public class PanelShopScript : MonoBehaviour {

	private GameSettingsScript settings;
	public MenuManagerScript menuManager;

	public static bool promoOn = false;

	public RectTransform allGO;

	public GameObject promoGO;
	public GameObject promoOnglet;
	public RectTransform contentShop;

	public Text textAds;
	private DateTime promoStart;

	void Awake () {
		settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
		DefineTime();
	}

	void Start () {

		TimeSpan delta = promoStart - UnbiasedTime.Instance.Now();
		// When the stored time has passed and the promo was never shown, the promo is activated,
		// marked as shown and given a new time at the coming midnight. While that time is still
		// ahead, later launches activate it again.
		if(delta.TotalSeconds < 0 && PlayerPrefs.GetInt("promoShowed", 0) == 0){
			ActivatePromo();
			PlayerPrefs.SetInt("promoShowed", 1);
			DurationPromo();
		}
		if(delta.TotalSeconds > 0 && PlayerPrefs.GetInt("promoShowed", 0) == 1) {
			ActivatePromo();
		}

		textAds.text = "+ " + LanguageScript.get_string(121);
	}

	/// <summary>
	/// Loads the stored time, falling back to the coming midnight. The offsets add up to the end of
	/// the day: at 22:30:15 they add 1 h 29 min 45 s, which reaches 24:00:00 on DateTime.Now's
	/// clock.
	/// </summary>
	private void DefineTime(){
		int hours = 24 - DateTime.Now.Hour - 1;
		int minutes = 60 - DateTime.Now.Minute - 1;
		int seconds = 60 - DateTime.Now.Second;
		promoStart = ReadTimestamp("promoStart",  UnbiasedTime.Instance.Now().
			AddHours(hours).
			AddMinutes(minutes).
			AddSeconds(seconds));
	}


	private void DurationPromo(){
		// Deleting the key first makes ReadTimestamp return the fresh midnight default rather than
		// the old value, and that default is then saved.
		PlayerPrefs.DeleteKey("promoStart");
		int hours = 24 - DateTime.Now.Hour - 1;

		int minutes = 60 - DateTime.Now.Minute - 1;
		int seconds = 60 - DateTime.Now.Second;
		promoStart = ReadTimestamp("promoStart",  UnbiasedTime.Instance.Now().
			AddHours(hours).
			AddMinutes(minutes).
			AddSeconds(seconds));
		WriteTimestamp("promoStart", promoStart);
	}

	void OnApplicationPause(bool paused) {
		if (paused) {
			WriteTimestamp("promoStart", promoStart);
		}else{
		}
	}

	void OnApplicationQuit(){
		WriteTimestamp("promoStart", promoStart);
	}

	public void HideOnglet(){
		PlayerPrefs.SetInt("hideOngletPromo", 1);
		promoOnglet.SetActive(false);
	}

	public void ActivatePromo(){
		promoOn = true;
		if(PlayerPrefs.GetInt("hideOngletPromo", 0) == 0){
			promoOnglet.SetActive(true);
		}
		// Resizes the content to 1920 by 2389 + 734 and shifts the list down by 461, so the promo
		// block has room above it.
		contentShop.sizeDelta = new Vector2(1920, 2389 + 734);
		allGO.anchoredPosition = new Vector2(0, -461);
		promoGO.SetActive(true);
	}

	/// <summary>
	/// Only 500, 5000 and 50000 are handled, at 10, 80 and 700 diamonds, and any other value does
	/// nothing. If diamonds are short, the gems shop opens instead.
	/// </summary>
	public void buyGold(int value){

		if(value == 500){
			if(settings.MyDiamond >= 10){
				settings.MyDiamond -= 10;
				settings.MyGold += 500;
				var parameters = new [] {
					new Parameter ("from", "gold")
				};
				if(!LanguageScript.chinese) FirebaseAnalytics.LogEvent("emerald_gold_low", parameters);
			}else{
				menuManager.GoShopGems();
			}

		}
		if(value == 5000){
			if(settings.MyDiamond >= 80){
				settings.MyDiamond -= 80;
				settings.MyGold += 5000;
				var parameters = new [] {
					new Parameter ("from", "gold")
				};
				if(!LanguageScript.chinese) FirebaseAnalytics.LogEvent("emerald_gold_medium", parameters);
			}else{
				menuManager.GoShopGems();
			}
		}
		if(value == 50000){
			if(settings.MyDiamond >= 700){
				settings.MyDiamond -= 700;
				settings.MyGold += 50000;
				var parameters = new [] {
					new Parameter ("from", "gold")
				};
				if(!LanguageScript.chinese) FirebaseAnalytics.LogEvent("emerald_gold_large", parameters);
			}else{
				menuManager.GoShopGems();
			}
		}
	}

	private DateTime ReadTimestamp(string key, DateTime defaultValue)
	{
		// A missing key reads as "0", which yields the default. A string that is not a number
		// makes Convert.ToInt64 throw.
		long tmp = Convert.ToInt64(PlayerPrefs.GetString(key, "0"));

		if (tmp == 0)
		{
			return defaultValue;
		}
		return DateTime.FromBinary(tmp);
	}

	private void WriteTimestamp(string key, DateTime time)
	{
		PlayerPrefs.SetString(key, time.ToBinary().ToString());
	}

}
