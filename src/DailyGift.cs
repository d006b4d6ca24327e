/*
 * Runs a five-day login reward cycle: the last claim's time-of-day plus one day and its
 * day-of-year are kept in ObscuredPrefs, and the current time is shifted onto that scale to count
 * down to the next gift. Start loads the stored state and SetDailyGift fills the panel once. While
 * the panel is shown, Update calls GetTimeRange each frame to refresh the countdown and enable the
 * claim button. GetGift, public for the claim button, stores the new deadline, pays through
 * GetDailyCoin and then advances or restarts the cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class DailyGift : MonoBehaviour
{
    public GameObject dailyReward;
    public Text[] dailyDayVal;
    public GameObject[] dailyCheck;
    public Text dailyCD; 

    public GameObject particleCoin;
    public Text txtCoinEarn;
    public Text txtNextCoinEarn;

    int nextGift;
    int lastDay;
    int dayNow;
    int timeNow;
    int secondRemaining;
    int dayReward;
    /// <summary>
    /// Coins for days one to five; the day being paid is read at dayReward - 1, so a claim on day 4
    /// pays 100.
    /// </summary>
    int[] coinVal = new int[] { 10, 15, 20, 100, 500 };
    int coinEarned, nextCoinEarned;
    
    // Use this for initialization
    void Start()
    {
        nextGift        = ObscuredPrefs.GetInt("NextGift");
        lastDay         = ObscuredPrefs.GetInt("LastDay");
        dayNow          = DateTime.Now.DayOfYear;
        timeNow         = (int)DateTime.Now.TimeOfDay.TotalSeconds;
        // One-based day in the cycle, 1 to 5, since DayGift is reset to 0 after day 5 is claimed.
        dayReward       = ObscuredPrefs.GetInt("DayGift") + 1;
        SetDailyGift();
    }

    // Update is called once per frame
    void Update()
    {
        if (dailyReward.activeSelf) 
        {
            GetTimeRange();
        }

        if(Debug.isDebugBuild && Input.GetKeyDown(KeyCode.Space))
        {
            ObscuredPrefs.DeleteAll();
        }
        else if (Input.GetKeyDown(KeyCode.Backspace))
        {
            dailyReward.SetActive(false);
        }
    }

    void SetDailyGift()
    {
        // A different stored day means nextGift was set that many days ago with 86400 added, so
        // today's seconds are shifted onto the same scale.
        if(lastDay != dayNow)
        {
            // Example: a claim at 36000 seconds stores 122400; the next day at 30000 seconds this
            // gives 116400, leaving 6000 seconds. The modulo handles a wrap past the year's end,
            // and Math.Max keeps at least one day added.
            timeNow += 86400 * Math.Max(1, (dayNow - lastDay + 365) % 365);
        }

        secondRemaining = nextGift - timeNow;

        for (int i = 0; i < dailyDayVal.Length; i++)
        {
            // Kelipatan counts finished cycles, so after two cycles the labels read Day 11 to Day
            // 15.
            dailyDayVal[i].text = "Day " + (i + 1 + (ObscuredPrefs.GetInt("Kelipatan") * 5));
        }

        if(secondRemaining < 0)
        {
            coinEarned = 0;

            // Shows the following day's amount, wrapping to the first value after day 5.
            if(dayReward == 5)
            {
                nextCoinEarned = coinVal[0];
            }
            else
            {
                nextCoinEarned = coinVal[dayReward];
            }
            dailyReward.SetActive(true);
        }

        txtCoinEarn.text = string.Empty + coinEarned + " COINS";

        

        for (int i = 0; i < dailyCheck.Length; i++)
        {
            // Ticks the days already claimed; with dayReward 3, entries 0 and 1 are checked.
            if(i <= dayReward-2)
            {
                dailyCheck[i].SetActive(true);
            }
            else
            {
                dailyCheck[i].SetActive(false);
            }
        }
    }

    void GetTimeRange()
    {
        secondRemaining = nextGift - timeNow;

        if (secondRemaining < 0)
        {
            dailyCD.gameObject.GetComponentInParent<Button>().interactable = true;
            dailyCD.text = "CLAIM";
            nextCoinEarned = dayReward == 5 ? coinVal[0] : coinVal[dayReward];
        }
        else
        {
            // Time is refreshed only while counting down, so once the gift is due the button stays
            // claimable; the new value is used on the next frame.
            timeNow = (int)DateTime.Now.TimeOfDay.TotalSeconds;
            dayNow = DateTime.Now.DayOfYear;
            if (lastDay != dayNow)
            {
                timeNow += 86400 * Math.Max(1, (dayNow - lastDay + 365) % 365);
            }
            dailyCD.gameObject.GetComponentInParent<Button>().interactable = false;
            // With 6000 seconds left this shows 01:40:00.
            dailyCD.text = string.Format("next gift : {0:00}:{1:00}:{2:00}", (secondRemaining / 3600).ToString("D2"),
                (secondRemaining / 60 % 60).ToString("D2"),
                (secondRemaining % 60).ToString("D2"));
        }

        txtNextCoinEarn.text = "Comeback next day to get " + nextCoinEarned + " coins!";
    }

    public void GetGift()
    {
        ObscuredPrefs.SetInt("NextGift", (int)DateTime.Now.TimeOfDay.TotalSeconds + 86400);
        ObscuredPrefs.SetInt("LastDay", DateTime.Now.DayOfYear);
        // Increments the stored count; dayReward keeps the value being paid until GetDailyCoin
        // has paid this claim.
        ObscuredPrefs.SetInt("DayGift", ObscuredPrefs.GetInt("DayGift")+1);
        nextGift = ObscuredPrefs.GetInt("NextGift");
        lastDay = ObscuredPrefs.GetInt("LastDay");
        timeNow = (int)DateTime.Now.TimeOfDay.TotalSeconds;

        GetDailyCoin();

        // Closing day 5 restarts the stored count and starts the next labelled cycle.
        if (dayReward == 5)
        {
            ObscuredPrefs.SetInt("DayGift", 0);
            ObscuredPrefs.SetInt("Kelipatan", ObscuredPrefs.GetInt("Kelipatan") + 1);
        }
        dayReward = ObscuredPrefs.GetInt("DayGift") + 1;
    }

    void GetDailyCoin()
    {
        particleCoin.SetActive(true);

        coinEarned = coinVal[dayReward - 1];
        txtCoinEarn.text = string.Empty + coinEarned + " COINS";

        GlobalValue.AddCoin(coinEarned);
        dailyCheck[dayReward-1].SetActive(true);
        StartCoroutine(stopParticleCoin());
    }

    IEnumerator stopParticleCoin()
    {
        yield return new WaitForSeconds(1.5f);
        particleCoin.SetActive(false);
    }
}
