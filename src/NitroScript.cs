/*
 * Runs the player's nitro boost timer, showing the remaining share of its duration on a slider and
 * toggling two particle emitters. GetNitro fills the gauge. UseNitro and StopUsingNitro start and
 * pause consumption using real time. FixedUpdate drains the slider until the time runs out, and
 * RemoveNitro then ends the boost.
 */
using UnityEngine;
using UnityEngine.UI;

public class NitroScript : MonoBehaviour {
	public GameObject nitroGO;
	public Slider nitroSlider;
	public GameObject canvasSlider;
	public ParticleSystem redPiment;
	private ParticleSystem.EmissionModule redEmit;
	public ParticleSystem redPimentsmall;
	private ParticleSystem.EmissionModule redEmitsmall;
	private LevelDataScript levelData;


    private PlayerController playerController;
    private bool useNitro = false;
	private float startTime = 0f;
	private float currTimeNitro;

	private float maxTimeNitro;
	private ActivateBonusScript activateBonusScript;

	private RectTransform canvasTransform;
    private BonusSettingsScript bonusSettings;

    private float speed;

	void Awake ()
	{
		maxTimeNitro = 1.3f;
		if (GameObject.Find ("LevelData")) {
			levelData = GameObject.Find ("LevelData").GetComponent<LevelDataScript> ();
		}
		playerController = gameObject.GetComponent<PlayerController> ();
		canvasTransform = canvasSlider.GetComponent<RectTransform> ();


        bonusSettings = GameObject.Find("BonusSettings").GetComponent<BonusSettingsScript>();

        if (GameObject.Find("BonusNitro"))
        {
            activateBonusScript = GameObject.Find("BonusNitro").GetComponentInChildren<ActivateBonusScript>();
        }
        redEmit = redPiment.emission;
        redEmitsmall = redPimentsmall.emission;
        // Replaces the 1.3 second default set above with the duration taken from bonus settings.
        maxTimeNitro = bonusSettings.GetCurrDuration(BonusSettingsScript.bonus.nitro);
        speed = 25;
    }

	public void GetNitro ()
	{
		currTimeNitro = maxTimeNitro;
		nitroSlider.maxValue = 1;
		nitroSlider.value = 1;
		redEmit.enabled = true;
		redEmitsmall.enabled = true;
		canvasTransform.localPosition = new Vector3 (0, -0.89f, 0);

		canvasSlider.SetActive(true);
	}

	public void Reset ()
	{
		if (activateBonusScript) {
			activateBonusScript.Reset ();
		}
		nitroSlider.value = nitroSlider.maxValue;
	}

	public void UseNitro ()
	{
		if (useNitro == false) {
			startTime = Time.realtimeSinceStartup;
		}
		useNitro = true;
	}

	public void StopUsingNitro ()
	{
		if (useNitro)
			currTimeNitro -= Time.realtimeSinceStartup - startTime;
		useNitro = false;
	}

	public void RemoveNitro ()
	{
		levelData.RemoveNitro();
		playerController.StopUsingNitro();
		redEmit.enabled = false;
		redEmitsmall.enabled = false;
		canvasSlider.SetActive (false);
	}

	public float GetSpeed ()
	{
		return speed/10f;
	}

	void FixedUpdate ()
	{
		if (useNitro) {
			// Real time is used, so changes to the time scale do not slow the drain.
			float runTime = Time.realtimeSinceStartup - startTime;

			if (runTime < currTimeNitro) {
				// Example: maxTimeNitro 2 and currTimeNitro 1.5, at 0.5 s into this run, gives
				// 0.75 - 0.25 = 0.5.
				nitroSlider.value = (currTimeNitro / maxTimeNitro) - (runTime / maxTimeNitro);
			} else {
				RemoveNitro ();
				canvasSlider.SetActive (false);
			}
		}
	}
}
