/*
 * Keeps a badge showing how many of three card types can be levelled up. While enabled, it listens
 * to the static GameSettingsScript.OnValueChange event and recounts on each change.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotificationMenuScript : MonoBehaviour {
	public Text upgradeCards;
	public GameObject notifCard;

	GameSettingsScript settings;

	void Awake () {
		settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
	}

	void OnEnable(){
		GameSettingsScript.OnValueChange += Refresh;
		Refresh();
	}

	void OnDisable(){
		// Unsubscribing here stops the static event from calling a disabled menu.
		GameSettingsScript.OnValueChange -= Refresh;
	}

	public void Refresh(){
		CheckCard();
	}

	private void CheckCard(){
		int count = 0;
		// A type counts when its stock reaches levelUpRef at index level - 1 and its level is
		// below the maximum. For example, level 2 is compared with levelUpRef[1].
		if(settings.GetCurrentSeagull() >= settings.levelUpRef[settings.MyLevelSeagull - 1] && settings.MyLevelSeagull < BonusSettingsScript.maxLevel)count++;
		if(settings.GetCurrentTNT() >= settings.levelUpRef[settings.MyLevelTNT - 1] && settings.MyLevelTNT < BonusSettingsScript.maxLevel) count++;
		if(settings.GetCurrentNitro() >= settings.levelUpRef[settings.MyLevelNitro - 1] && settings.MyLevelNitro < BonusSettingsScript.maxLevel)count++;
		if(count > 0){
			notifCard.SetActive(true);
			upgradeCards.text = count + "";
		}else if(notifCard){
			notifCard.SetActive(false);
		}

	}

	void Start () {

	}

	void Update () {

	}
}
