/*
 * Loads the menu scene named in the inspector asynchronously, or "level_1" while "tutoFinish" is
 * unset. Each frame, Update mirrors the load progress into the slider and the percent text.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScreenScript : MonoBehaviour 
{
	private AsyncOperation async;
	public Slider loading; 
	public string name_scene;
	public Text valuePercent;

	private float value;

    private string percent = "%";

    private void Awake()
    {
    }

    void Update () 
	{  
		value = async.progress;
		// Rounds to two decimals, e.g. 0.456 becomes 0.46 and shows "46%".
		value = Mathf.Round (value * 100) / 100;
		loading.value = value;
        valuePercent.text = (value * 100) + percent;
    }

	 IEnumerator Start()
	{
        if (PlayerPrefs.GetInt("tutoFinish", 0) == 1)
            async = SceneManager.LoadSceneAsync(name_scene);
        else
            async = SceneManager.LoadSceneAsync("level_1");

        yield return async;
	}
}
