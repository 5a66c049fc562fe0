/*
 * Schedules Android local notifications through EtceteraAndroid. AllNotif sets three reminders 1,
 * 3 and 7 days ahead, and runs at start and on every resume. LifeNotifications sets one alert for
 * when lives are full. Each ID is saved in PlayerPrefs so that a later call, even in a later
 * session, can cancel the earlier notification before scheduling a new one. Only the first
 * instance survives scene loads; duplicates destroy themselves.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Prime31;

public class NotificationScript : MonoBehaviour
{
    private int notifications_time;
    private int time_between_launch;

    private int notificationID_day0;
    private int notificationID_day1;
    private int notificationID_day3;
    private int notificationID_day7;

    private string textNotif = "All your life are available !";
    
    string language;
    static bool exist = false; 

    private void Awake()
    {
        // The static flag keeps one instance across scenes. A copy created by reloading a scene is
        // destroyed at once, before it can reach Start.
        if (!exist)
        {
            exist = true;
            GameObject.DontDestroyOnLoad(gameObject);
        }
        else
        {
            GameObject.DestroyImmediate(gameObject);
            return;
        }

        language = Application.systemLanguage.ToString();
    }

    private void Start()
    {
        AllNotif();
    }

    private void NotificationsiOS()
    {
    }

    private void OnApplicationPause(bool paused)
    {
        if (!paused)
        {
            AllNotif();
        }
    }

    public void AllNotif()
    {
        // Reminders are on unless "notifSetting" was set to 0.
        if (PlayerPrefs.GetInt("notifSetting", 1) == 0)
            return;
        
        // Loading the saved IDs first lets CancelAllNotifications remove the reminders from the
        // previous call, so rescheduling never stacks duplicates. -1 means none were ever
        // scheduled.
        notificationID_day1 = PlayerPrefs.GetInt("notificationID_day1", -1);
        notificationID_day3 = PlayerPrefs.GetInt("notificationID_day3", -1);
        notificationID_day7 = PlayerPrefs.GetInt("notificationID_day7", -1);

        CancelAllNotifications();

        // The delays are in seconds: 86400, 259200 and 604800 are 1, 3 and 7 days.
        AndroidNotificationConfiguration config1 = new AndroidNotificationConfiguration(86400, "Kraken Land 🐙", "⭐ " + LanguageScript.GetLowerString(92), string.Empty)
        {
            smallIcon = "small_icon",
            largeIcon = "large_icon"
        };

        notificationID_day1 = EtceteraAndroid.scheduleNotification(config1);
        PlayerPrefs.SetInt("notificationID_day1", notificationID_day1);

        AndroidNotificationConfiguration config2 = new AndroidNotificationConfiguration(259200, "Kraken Land 🐙", "⭐ " + LanguageScript.GetLowerString(93), string.Empty)
        {
            smallIcon = "small_icon",
            largeIcon = "large_icon"
        };

        notificationID_day3 = EtceteraAndroid.scheduleNotification(config2);
        PlayerPrefs.SetInt("notificationID_day3", notificationID_day3);

        AndroidNotificationConfiguration config3 = new AndroidNotificationConfiguration(604800, "Kraken Land 🐙", "⭐ " + LanguageScript.GetLowerString(94), string.Empty)
        {
            smallIcon = "small_icon",
            largeIcon = "large_icon"
        };

        notificationID_day7 = EtceteraAndroid.scheduleNotification(config3);
        PlayerPrefs.SetInt("notificationID_day7", notificationID_day7);
    }

    public void LifeNotifications()
    {
        // Lives are full at 10: the next one at LifeSettingsScript's deadline, then one every 900 s (its lifeFrequency).
        System.DateTime deadline = System.DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString("lifeValue", "0")));
        // For example, with the deadline 300 s away and 7 lives: 300 + (9 - 7) * 900 = 2100 s.
        // Ceiling rounds a partial second up. With 10 lives the result is at most 900 - 900 = 0,
        // so nothing is scheduled.
        int seconds = (int)System.Math.Ceiling((deadline - System.DateTime.Now).TotalSeconds) + (9 - GameObject.Find("GameSettings").GetComponent<GameSettingsScript>().MyLife) * 900;

        notificationID_day0 = PlayerPrefs.GetInt("notificationID_day0", -1);
        // The previous life alert is cancelled even when no new one follows, so at most one is
        // pending.
        EtceteraAndroid.cancelNotification(notificationID_day0);
        if (seconds <= 0)
            return;

        AndroidNotificationConfiguration config0 = new AndroidNotificationConfiguration(seconds, textNotif, string.Empty, string.Empty)
        {
            smallIcon = "small_icon",
            largeIcon = "large_icon"
        };

        notificationID_day0 = EtceteraAndroid.scheduleNotification(config0);
        PlayerPrefs.SetInt("notificationID_day0", notificationID_day0);
    }

    /// <summary>
    /// Same as CancelAllNotifications but also cancels the life alert. Both act only once day1
    /// holds an ID, that is, after AllNotif has run on this instance.
    /// </summary>
    public void CancelALL()
    {
        if (notificationID_day1 != -1)
        {
            EtceteraAndroid.cancelNotification(notificationID_day0);
            EtceteraAndroid.cancelNotification(notificationID_day1);
            EtceteraAndroid.cancelNotification(notificationID_day3);
            EtceteraAndroid.cancelNotification(notificationID_day7);
        }
    }

    public void CancelAllNotifications()
    {
        if (notificationID_day1 != -1)
        {
            EtceteraAndroid.cancelNotification(notificationID_day1);
            EtceteraAndroid.cancelNotification(notificationID_day3);
            EtceteraAndroid.cancelNotification(notificationID_day7);
        }
    }
}
