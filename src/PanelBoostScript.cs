using UnityEngine;

/// <summary>
/// A rewarded video gives one shield, one sleep and one speed boost.
/// </summary>
public class PanelBoostScript : MonoBehaviour {

	private GameSettingsScript settings;
	private AdsManagerScript adsManager;

	void Awake () {
		settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
		adsManager = GameObject.Find("AdsManager").GetComponent<AdsManagerScript>();
	}

	public void RewardedAds () {
		adsManager.ShowBoost(this);
	}

	public void RewardBoost () {
		settings.MyShield++;
		settings.MySleep++;
		settings.MySpeed++;
	}
}
