/*
 * Shows the player's upgrade level for one of three bonuses as an upper-case label. It refreshes
 * whenever GameSettingsScript raises OnValueChange while this object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelTextBonusScript : MonoBehaviour {
	public enum bonus {fly,tnt,nitro};
	public bonus currBonus;

	private GameSettingsScript settings;
	private Text myText;

	void Awake () {
		settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
		myText = GetComponent<Text>();
	}

	void OnEnable()
	{
		GameSettingsScript.OnValueChange += ChangeLevel;
		// Refreshes at once on enable, because a level change made while disabled raised no event
		// here.
		ChangeLevel();
	}

	void OnDisable()
	{
		GameSettingsScript.OnValueChange -= ChangeLevel;
	}
	
	void Start () {
	}

	public void ChangeLevel () {
		if(currBonus == bonus.fly)
		{	
			myText.text = (LanguageScript.get_string(7) + " " + settings.MyLevelSeagull).ToUpper();
		}else if(currBonus == bonus.tnt){
			myText.text = (LanguageScript.get_string(7) + " " + settings.MyLevelTNT).ToUpper();
		}else if(currBonus == bonus.nitro){
			myText.text = (LanguageScript.get_string(7) + " " + settings.MyLevelNitro).ToUpper();
		}
	}
}
