using UnityEngine;

/// <summary>
/// Opens when the app is paused, unless an ad is being shown (AdsManagerScript clears canPause).
/// </summary>
public class PanelPauseScript : MonoBehaviour {

	public bool canPause = true;
	public GameObject mainGO;

	private AdsManagerScript adsManager;

	void Awake () {
		adsManager = GameObject.Find("AdsManager").GetComponent<AdsManagerScript>();
	}

	void Start () {
		adsManager.DefinePausePanel(this);
	}

	void OnDestroy () {
		if(adsManager)
			adsManager.RemovePause();
	}

	void OnApplicationPause (bool paused) {
		if(paused && canPause){
			mainGO.SetActive(true);
			Time.timeScale = 0;
		}
	}

	public void Close () {
		mainGO.SetActive(false);
		Time.timeScale = 1;
		canPause = true;
	}
}
