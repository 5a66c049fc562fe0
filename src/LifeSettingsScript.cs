/*
 * Regenerates lives on a timer. The next refill deadline is stored in PlayerPrefs under
 * "lifeValue" as DateTime.ToBinary text. While fewer than 10 lives are held, RefreshText runs
 * every physics step to show the mm:ss countdown. Once the deadline passes, RefreshText grants
 * every life earned since then and carries the leftover seconds into a new deadline through
 * NewTiming. The deadline is written back on pause and quit, and reread on resume, so time spent
 * outside the app still counts.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class LifeSettingsScript : MonoBehaviour
{
    public GameObject goTime;
    public Text valueTime;

    public NotificationScript notificationsScript;

    private DateTime lifeTime;
    /// <summary>
    /// Seconds needed to regain one life; the countdown only ever shows minutes and seconds, which
    /// fits this 15-minute interval.
    /// </summary>
    private int lifeFrequency = 900;
    private string separator = ":";
    private string zero = "0";
    private GameSettingsScript settings;

    /// <summary>
    /// Seconds already spent toward the next life when a deadline was passed; NewTiming subtracts
    /// them from the next interval.
    /// </summary>
    private int savSecondLeft = 0;
    private bool showTime;

    private void Awake()
    {
        settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();

        // On first launch there is no stored deadline, so one is created a full interval from now.
        if(PlayerPrefs.GetString("lifeValue",string.Empty) == string.Empty)
            NewTiming();
    }

    private void NewTiming()
    {
        // Deleting the key first makes ReadTimestamp fall back to its default, so the new deadline
        // is always now + (900 - savSecondLeft) rather than the old stored value.
        PlayerPrefs.DeleteKey("lifeValue");
        lifeTime = ReadTimestamp("lifeValue", DateTime.Now.AddSeconds(lifeFrequency - savSecondLeft));
        savSecondLeft = 0;
        WriteTimestamp("lifeValue", lifeTime);
    }

	// Use this for initialization
	private void Start ()
    {
        // At 10 or more lives the timer is neither shown nor ticked, and no life notification is
        // scheduled.
        if (settings.MyLife >= 10)
            showTime = false;
        else
            showTime = true;

        if (showTime)
        {
            notificationsScript.LifeNotifications();
            goTime.SetActive(true);
            RefreshTimer();
            RefreshText();
        }
    }
    

    private void RefreshTimer()
    {
        lifeTime = ReadTimestamp("lifeValue", DateTime.Now.AddSeconds(lifeFrequency));
    }

    private void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            WriteTimestamp("lifeValue", lifeTime);
        }
        else
        {
            RefreshTimer();
        }
    }

    private void OnApplicationQuit()
    {
        WriteTimestamp("lifeValue", lifeTime);
    }

    public void RefreshText()
    {
        TimeSpan result = lifeTime - DateTime.Now;
        int addSec = 0;
       
        int timeToReturn;
        int minutes;
        int seconds;

        minutes = result.Minutes;
        seconds = result.Seconds;

        if (result.TotalSeconds > 0)
        {
            if (minutes < 10)
            {
                valueTime.text = zero;
            }
            else
            {
                valueTime.text = string.Empty;
            }
            valueTime.text += minutes;

            valueTime.text += separator;
            if (seconds < 10)
            {
                valueTime.text += zero;
            }

            valueTime.text += seconds;
        }
        else
        {
            // The overdue time: one life is due at the deadline, plus one per full interval beyond
            // it. For example, 2000 s overdue gives addSec = 1 + 2000/900 = 3 and savSecondLeft =
            // 2000 % 900 = 200, so the next deadline is 700 s away.
            timeToReturn = (int)result.TotalSeconds;
            timeToReturn = timeToReturn * -1;
            addSec = 1;

            if (timeToReturn > lifeFrequency)
            {
                addSec += timeToReturn / lifeFrequency;
            }

            // Lives are capped at 10. A higher count is left as is, and the timer is hidden.
            if(settings.MyLife + addSec >= 10)
            {
                if (settings.MyLife < 10)
                    settings.MyLife = 10;

                showTime = false;
                goTime.SetActive(false);
            }
            else
            {
                settings.MyLife += addSec;
            }
            
            addSec = 0;
            savSecondLeft = timeToReturn % lifeFrequency;
            if(savSecondLeft < 0)
                savSecondLeft = 0;

            NewTiming();
        }
    }

    private void FixedUpdate() 
    {
	    if(showTime) RefreshText();
    }

    private DateTime ReadTimestamp(string key, DateTime defaultValue)
    {
        // A missing key reads as "0", which is treated as "no timestamp" and returns the default.
        long tmpLong = Convert.ToInt64(PlayerPrefs.GetString(key,"0"));
        if( tmpLong == 0 )
            return defaultValue;
        else
            return DateTime.FromBinary( tmpLong );
    }

    private void WriteTimestamp(string key, DateTime time)
    {
        PlayerPrefs.SetString(key,time.ToBinary().ToString());
    }
}
