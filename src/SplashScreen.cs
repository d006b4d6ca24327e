/*
 * Shows the splash image for 2 s and the loading image for 1.2 s, then loads MainMenu
 * asynchronously and passes the operation to Loading's static bar. Before that, SetNotifRate
 * counts app opens per day of year while Rated isn't 1, and sets ShowNotif on the second open of a
 * day.
 */
using UnityEngine;
using System.Collections;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class SplashScreen : MonoBehaviour
{

    public GameObject loadingImg;
    public GameObject splashScr;

    IEnumerator execSplashScreen()
    {

        loadingImg.SetActive(false);
        splashScr.SetActive(true);

        yield return new WaitForSeconds(2);

        loadingImg.SetActive(true);
        splashScr.SetActive(false);

        yield return new WaitForSeconds(1.2f);

        // This is a non-additive load, so MainMenu replaces the current scene.
        AsyncOperation ao = Application.LoadLevelAsync("MainMenu");
        Loading.loadingBar = ao;
        Loading.activate = true;
        yield return ao;

    }

    // Use this for initialization
    void Start()
    {

        SetNotifRate();
        StartCoroutine(execSplashScreen());
    }

    // Update is called once per frame
    void Update()
    {

    }

    void SetNotifRate()
    {

        if (ObscuredPrefs.GetInt("Rated") != 1)
        {

            // DayOfYear ignores the year, so the same date a year later counts as the same day.
            int now = DateTime.Now.DayOfYear;

            if (!ObscuredPrefs.HasKey("Date"))
            {
                ObscuredPrefs.SetInt("Date", 0);
            }

            if (ObscuredPrefs.GetInt("Date") != now)
            {

                ObscuredPrefs.SetInt("GameOpen", 0);
                ObscuredPrefs.SetInt("Date", now);

            }

            ObscuredPrefs.SetInt("GameOpen", ObscuredPrefs.GetInt("GameOpen") + 1);

            // Only an exact count of 2 triggers, so ShowNotif is set once per day, on the second
            // open.
            if (ObscuredPrefs.GetInt("GameOpen") == 2)
            {

                ObscuredPrefs.SetInt("ShowNotif", 1);

            }

        }

    }

}
