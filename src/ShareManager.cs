/*
 * Tracks two timers in memory and in PlayerPrefs: a daily share reward that is ready again once
 * the calendar day differs from the last share, and a free-continue period that lasts
 * FREE_CONTINUE_REWARD_TIME minutes from its start. Start registers the singleton and loads the
 * saved timestamps. StartFreeContinue and UpdateShareTime stamp the current time and save it.
 * Update recomputes the ready flags and the hour/minute/second countdown fields every frame, and
 * the two string getters format those fields.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShareManager : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so GetInstance returns null until this component's Start has run.
    /// </summary>
    private static ShareManager _instance;
    
    public const int FREE_CONTINUE_REWARD_TIME = 30; // 30 minutes
    /// <summary>
    /// PlayerPrefs keys under which both timestamps are saved as DateTime.ToString text and read
    /// back with DateTime.TryParse.
    /// </summary>
    public const String DAILY_SHARE_TIME_PREFIX  = "DailyShareTimePrefix";
    public const String FREE_CONTINUE_TIME_PREFIX = "FreeContinueTimePrefix";

    private bool isShareReady = false;  // whether share reward is ready
    private bool isFreeContinue = false; // whether in free continue time.
    
    private DateTime shareTime;
    private DateTime freeContinueStartTime;
    
    /// <summary>
    /// Countdown to the end of the share day, written by Update and read by GetLeftTimeString; all
    /// zero while the share is ready.
    /// </summary>
    private int nextTimeH = 0;
    private int nextTimeM = 0;
    private int nextTimeS = 0;
    
    /// <summary>
    /// Remaining free-continue time, written by StartFreeContinue and Update; once the period has
    /// expired, Update leaves these fields unchanged.
    /// </summary>
    private int nextFREECTimeH = 0;
    private int nextFREECTimeM = 0;
    private int nextFREECTimeS = 0;
    
    public bool IsShareReady
    {
        get { return isShareReady; }
    }

    public bool IsFreeContinue
    {
        get { return isFreeContinue; }
    }

    public string GetFreeContinueTimeString()
    {
        return "" + nextFREECTimeH.ToString("00") + ":" + nextFREECTimeM.ToString("00") + ":" + nextFREECTimeS.ToString("00");
    }

    public string GetLeftTimeString()
    {
        return "" + nextTimeH.ToString("00") + ":" + nextTimeM.ToString("00") + ":" + nextTimeS.ToString("00");
    }

    public void ResetTimeRecord()
    {
        // A first-of-2000 date lies on an earlier day and more than 30 minutes back, so the next
        // Update reports the share ready and free continue over.
        shareTime = new DateTime(2000, 1, 1);
        freeContinueStartTime = new DateTime(2000, 1, 1);
        
        PlayerPrefs.SetString(DAILY_SHARE_TIME_PREFIX, shareTime.ToString());
        PlayerPrefs.SetString(FREE_CONTINUE_TIME_PREFIX, freeContinueStartTime.ToString());
        PlayerPrefs.Save();
    }
    
    public void ReadTimeRecord()
    {
        String shareTimeStr = PlayerPrefs.GetString(DAILY_SHARE_TIME_PREFIX, String.Empty);

        if (shareTimeStr.Equals(String.Empty))
        {
            shareTime = new DateTime(2000, 1, 1);
        }
        else
        {
            if (!DateTime.TryParse(shareTimeStr, out shareTime))
            {
                shareTime = new DateTime(2000, 1, 1);
            }
        }

        String freeContinueTimeStr = PlayerPrefs.GetString(FREE_CONTINUE_TIME_PREFIX, String.Empty);

        if (freeContinueTimeStr.Equals(String.Empty))
        {
            freeContinueStartTime = new DateTime(2000, 1, 1);
        }
        else
        {
            if (!DateTime.TryParse(freeContinueTimeStr, out freeContinueStartTime))
            {
                freeContinueStartTime = new DateTime(2000, 1, 1);
            }
        }
    }


    public void StartFreeContinue()
    {
        DateTime currTime = DateTime.Now;
        freeContinueStartTime = currTime;
        PlayerPrefs.SetString(FREE_CONTINUE_TIME_PREFIX, freeContinueStartTime.ToString());
        PlayerPrefs.Save();

        // The flag and a full countdown are set here at once, so callers see the new state before
        // the next Update recomputes it.
        isFreeContinue = true;
        nextFREECTimeH = 0;
        nextFREECTimeM = ShareManager.FREE_CONTINUE_REWARD_TIME;
        nextFREECTimeS = 0;
    }

    public void UpdateShareTime()
    {
        DateTime currTime = DateTime.Now;

        // date is used to mark the last share time.
        shareTime = currTime;
            
        PlayerPrefs.SetString(DAILY_SHARE_TIME_PREFIX, shareTime.ToString());
        PlayerPrefs.Save();


        if(currTime.Year == shareTime.Year 
            && currTime.Month == shareTime.Month
            && currTime.Day == shareTime.Day)
        {
            isShareReady = false;
            nextTimeH = 0;
            nextTimeM = 0;
            nextTimeS = 0;

        }
        else
        {
            // share reward is available again
            isShareReady = true;

            nextTimeH = 23 - currTime.Hour;
            nextTimeM = 59 - currTime.Minute;
            nextTimeS = 60 - currTime.Second;
        }
        
    }
    
    
    public static ShareManager GetInstance()
    {
        return _instance;
    }
    
    // Use this for initialization
    void Start () 
    {
        _instance = this;
        
        ReadTimeRecord();
    } 
    
    
    public void ShareDailyLife()
    {
        FacebookLeaderboardPannel.GetInstance().NotifyShareDailyLife();
        
    }
    
    // Update is called once per frame
    void Update () 
    {
        // update current time
        DateTime currTime = DateTime.Now;

        // On the same calendar day as the last share the reward is not ready, and the fields count
        // down to midnight, e.g. 21:15:20 gives 2, 44 and 40.
        if(currTime.Year == shareTime.Year 
            && currTime.Month == shareTime.Month
            && currTime.Day == shareTime.Day)
        {
            isShareReady = false;

            int leftSeconds = 24 * 60 * 60 - (int)currTime.TimeOfDay.TotalSeconds;
            nextTimeH = leftSeconds / 3600;
            nextTimeM = (leftSeconds / 60) % 60;
            nextTimeS = leftSeconds % 60;
        }
        else
        {
            // share reward is available again
            isShareReady = true;
            nextTimeH = 0;
            nextTimeM = 0;
            nextTimeS = 0;
        }
        
        
        // Free continue is active while fewer than FREE_CONTINUE_REWARD_TIME minutes have elapsed
        // since the stored start time.
        TimeSpan timeSpan = currTime.Subtract(freeContinueStartTime);

        if (timeSpan.TotalMinutes >= FREE_CONTINUE_REWARD_TIME)
        {
            isFreeContinue = false;
        }
        else
        {
            isFreeContinue = true;
            nextFREECTimeH = 0;
            // With 12 min 20 s elapsed, 1060 seconds are left, shown as 00:17:40.
            int leftFreeSeconds = FREE_CONTINUE_REWARD_TIME * 60 - (int)timeSpan.TotalSeconds;
            nextFREECTimeM = leftFreeSeconds / 60;
            nextFREECTimeS = leftFreeSeconds % 60;
        }


    }
}
