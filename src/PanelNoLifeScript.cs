/*
 * Runs the out-of-lives panel. Open logs an analytics event unless LanguageScript.chinese is set,
 * restarts a looping display countdown and colours the price red when fewer than 12 diamonds
 * remain. BuyLife trades 12 diamonds for 10 lives or opens the gems panel. GoMenu shows the
 * loading screen before loading scene 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PanelNoLifeScript : MonoBehaviour {
	public Text timer;
	public Text priceButton;
	public GameObject mainGO;
	public Color colorRed;

	public GameObject loadingGO;
	private GameSettingsScript settings;

	public PanelGemsScript panelGems;

	private string fake = "14:";
	private int pos = 59;

	void Awake () {
		settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
	}
	void Start () {
	
	}

	public void Open(){
		Firebase.Analytics.Parameter[] parameters = {
				new Firebase.Analytics.Parameter("level",LevelDataScript.idlevel),
			};

        if (!LanguageScript.chinese)
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent("EmptyLife", parameters);
        }

		// Stops any running countdown first, so only one chain updates the text. The text shows
		// fake followed by pos, counting from 59 down to 0 and then wrapping.
		StopCoroutine("fakeTimer");
		StartCoroutine("fakeTimer");
		pos = 59;

		if(settings.MyDiamond < 12)
		{
			priceButton.color = colorRed;
		}else{
			priceButton.color = Color.white;
		}

		mainGO.SetActive(true);
	}

	public void BuyLife()
    {
        if (settings.MyDiamond >= 12)
        {
            settings.MyDiamond -= 12;
            settings.MyLife += 10;

            mainGO.SetActive(false);
            Firebase.Analytics.Parameter[] parameters = {
                new Firebase.Analytics.Parameter("from","game"),
            };

            if (!LanguageScript.chinese)
            {
                Firebase.Analytics.FirebaseAnalytics.LogEvent("emerald_life", parameters);
            }            
        }
        else
        {
            panelGems.Show();
        }
	}
    public void GoMenu()
    {
        Time.timeScale = 1f;

        loadingGO.SetActive(true);

        Invoke("LateMenu", 0.1f);
    }

    public void LateMenu()
    {
        SceneManager.LoadScene(0);
    }

	IEnumerator fakeTimer(){
		yield return new WaitForSeconds(1f );
		timer.text = fake+pos;
		pos --;

		if(pos < 0)
			pos = 59;

		// Each run starts the next one, which gives one update per second for as long as the
		// object stays active.
		StartCoroutine("fakeTimer");
	}

}
