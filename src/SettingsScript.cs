using UnityEngine;

/// <summary>
/// The settings panel. Ads are removed once "deviceSystemXY" is 42.
/// </summary>
public class SettingsScript : MonoBehaviour {

	public GameObject removeAdsButton;

	void Start () {
		Refresh();
	}

	public void Refresh () {
		if(PlayerPrefs.GetInt("deviceSystemXY", 0) == 42)
			removeAdsButton.SetActive(false);
	}
}
