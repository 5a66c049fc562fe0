/*
 * Rating prompt. Show plays the pop-up animation and clears "rateLater". Rate opens this app's
 * store page. Later sets "rateLater" to 1 and logs it. Close logs a refusal. Each action hides the
 * panel, and the escape event also acts as Later.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;

public class PanelRateScript : MonoBehaviour
{
    public GameObject mainGO;
    public Text description;

    private Animator myAnimator;

    private void Awake()
    {
        myAnimator = mainGO.GetComponent<Animator>();
    }

    private void Start()
    {
        description.text = LanguageScript.get_string(126);
        // Subscribed in Start and removed in OnDestroy, so the static event never calls a
        // destroyed panel.
        PanelManagerScript.OnEscape += Later;
    }

    private void OnDestroy()
    {
        PanelManagerScript.OnEscape -= Later;
    }

    public void Show()
    {
        myAnimator.Play("popUpPanelUpgrade", 0, 0);
        mainGO.SetActive(true);
        PlayerPrefs.SetInt("rateLater", 0);
    }

    public void Rate()
    {
        Application.OpenURL("market://details?id=" + Application.identifier);
        mainGO.SetActive(false);
    }

    public void Later()
    {
        PlayerPrefs.SetInt("rateLater", 1);

        if (!LanguageScript.chinese)
            FirebaseAnalytics.LogEvent("Rate_later", new Parameter("rate", "go"));

        mainGO.SetActive(false);
    }

    public void Close()
    {
        if (!LanguageScript.chinese)
            FirebaseAnalytics.LogEvent("Rate_never", new Parameter("rate", "go"));

        mainGO.SetActive(false);

        mainGO.SetActive(false);
    }

    public void CloseAppli()
    {
        Application.Quit();
    }
}
