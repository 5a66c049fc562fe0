/*
 * Drives the main menu. Each Go* method resets every tab button, shows one by index (0 shop, 1
 * upgrade, 2 map, 3 challenge, 4 settings) and cross-fades mainAnim to that panel's state. Most of
 * them also log a Firebase event unless LanguageScript.chinese is set. Start opens the challenge
 * tab if settings.challenge is set, otherwise the map, and scrolls the level map to the last level
 * played. The shop entry points also fill the price labels once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using PsychoticLab;
using Firebase.Analytics;

public class MenuManagerScript : MonoBehaviour {

    public Image backgroundMap;
	public RectTransform contentScroll;
	public Animator mainAnim;
	public ButtonMenuScript[] onglets;

    public RectTransform contentShop;
	public ShopCardsScript shopCardsScript;

    public LocalizePriceScript[] localizePrice;

    public PanelChallengeScript panelChallenge;
    public PanelShopScript panelShop;

	private RectTransform rectTransform;
	private GameSettingsScript settings;

	private bool dontMove;

    private bool priceRefreshed;

    private void Awake()
    {
        rectTransform = backgroundMap.rectTransform;
        settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
    }

	// Use this for initialization
	void Start () {

        if (!LanguageScript.chinese)
            FirebaseAnalytics.LogEvent("MenuScene");

        // When the menu is reached with challenge set, the challenge tab opens and its panel is
        // refreshed.
        if (settings.challenge)
        {
            GoChallenge();
            panelChallenge.Refresh();
        }
        else
        {
            GoMap();
        }

        // PosContentMap(int) sets dontMove before Start runs, so the default positioning does not
        // overwrite it.
        if (!dontMove) { 
		    PosContentMap ();
        }
	}
    
    public void ScrollChange(Vector2 pos){
		// Moves the background in step with the scroll view. A horizontal position of 0 puts it at
		// x = 300 and 1 puts it at x = -300.
		this.rectTransform.localPosition = new Vector3(-pos.x * 600 + 300, rectTransform.localPosition.y, rectTransform.localPosition.z);
	}

	private void PosContentMap(){
		int lastScrollView;

		lastScrollView = settings.lastLevel;
		// A lastLevel of 0, or a return from a challenge, falls back to the last level saved by
		// LaunchLevel.
		if (lastScrollView == 0 || settings.challenge)
			lastScrollView = PlayerPrefs.GetInt ("LastLevelLaunch", 0);

		// Each level takes 578 units, so level 3 gives x = -1156, and level 0 or 1 with no saved
		// level gives 578 or 0.
		this.contentScroll.localPosition = new Vector3 ((lastScrollView - 1) * -578, this.contentScroll.localPosition.y, this.contentScroll.localPosition.z);
	}

    public void PosContentMap(int level)
    {
        dontMove = true;
        this.contentScroll.localPosition = new Vector3((level - 1) * -578, this.contentScroll.localPosition.y, this.contentScroll.localPosition.z);
    }

	public void GoShop(){
		ResetOnglets ();
		onglets [0].Show();
		mainAnim.CrossFade ("shopPos", 0.2f);
		shopCardsScript.StopNotif ();
        RefreshPrice();
        // With a promotion running, opening the shop also logs a promo view and has the shop panel
        // hide its tab.
        if(PanelShopScript.promoOn)
        {
            if (!LanguageScript.chinese)
                FirebaseAnalytics.LogEvent("Show_promo", new Parameter("from", "normal"));
            panelShop.HideOnglet();
        }

        if (!LanguageScript.chinese)
            FirebaseAnalytics.LogEvent("Show_shop", new Parameter("from", "normal"));
    }

	public void GoShopGems(){
		ResetOnglets ();
		onglets [0].Show();
		mainAnim.CrossFade ("shopPos", 0.2f);
        // Unlike GoShop, which keeps the current scroll, this jumps the shop content to a fixed
        // vertical offset. GoShopGold does the same with a different offset.
        contentShop.localPosition = new Vector3(contentShop.localPosition.x, 577f, contentShop.localPosition.z);
		shopCardsScript.StopNotif ();
        RefreshPrice();

        if (!LanguageScript.chinese)
            FirebaseAnalytics.LogEvent("Show_shop", new Parameter("from", "gems"));
	}

	public void GoShopGold(){
		ResetOnglets ();
		onglets [0].Show();
		mainAnim.CrossFade ("shopPos", 0.2f);
        contentShop.localPosition = new Vector3(contentShop.localPosition.x, 1152.41f, contentShop.localPosition.z);
        shopCardsScript.StopNotif ();
        RefreshPrice();

        if (!LanguageScript.chinese)
            FirebaseAnalytics.LogEvent("Show_shop", new Parameter("from", "gold"));
	}

    private void RefreshPrice()
    {
        // Prices are filled on the first shop visit only; later visits keep the labels as they
        // are.
        if (priceRefreshed)
            return;

        for (int i = 0; i < localizePrice.Length; i++)
        {
            localizePrice[i].RefreshPrice();
        }

        priceRefreshed = true;
    }
	
    public void GoUpgrade ()
    {
        ResetOnglets();
		onglets [1].Show();
		mainAnim.CrossFade ("upgradePos", 0.2f);

        if (!LanguageScript.chinese)
            FirebaseAnalytics.LogEvent("Show_upgrade", new Parameter("from", "normal"));
    }
    
    public void GoMap(){
		ResetOnglets ();
		onglets [2].Show ();
		mainAnim.CrossFade ("mapPos", 0.2f); 
	}

	public void GoChallenge(){
		ResetOnglets ();
		onglets [3].Show ();
		mainAnim.CrossFade ("challengePos", 0.2f);

        if (!LanguageScript.chinese)
            FirebaseAnalytics.LogEvent("Show_challenge", new Parameter("from", "normal"));
    }

	public void GoSettings(){
		ResetOnglets ();
		onglets [4].Show ();
		mainAnim.CrossFade ("settingsPos", 0.2f);

        if (!LanguageScript.chinese)
            FirebaseAnalytics.LogEvent("Show_settings", new Parameter("from", "normal"));
    }
    
	/// <summary>
	/// Records the level both in settings and in PlayerPrefs, clears challenge mode and loads the
	/// scene named "level_" plus the number, which must exist in the build.
	/// </summary>
	public void LaunchLevel(int level){
		settings.lastLevel = level;
		settings.challenge = false;
		PlayerPrefs.SetInt("LastLevelLaunch", level);
		SceneManager.LoadScene("level_" + level);
	}

	private void ResetOnglets(){
        foreach(ButtonMenuScript button in onglets){
			button.Reset();
		}
	}
}
