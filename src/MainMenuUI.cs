/*
 * Drives the main menu and the back-and-forth between four layers: the main menu, the level list,
 * the logo list and gameplay. The last three come from additively loaded scenes. The static menu
 * references and loaded flags are shared with other scripts (PlayUI sets menuGamePlay). Update
 * recomputes lastActiveMenu from those flags every frame. ButtonBack uses lastActiveMenu to unwind
 * one layer, unloading scenes and toggling LevelMenuUI, while ButtonPlay, BuyCoin and ButtonHome
 * move forward or reset. ObscuredPrefs holds the sound, ad-free and starting-coin flags.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class MainMenuUI : MenuUI
{

    public GameObject cat;
    public GameObject settingPanel;
    public GameObject btnAds;
    public GameObject btnAdsGetCoin;

    public GameObject unlockNotif;

    public AudioClip btnClip;
    public Text sndSide, sndSetting;

    public GameObject menuBarLvl;
    public Text menuBarLvlTxt;
    public GameObject menuMain;
    /// <summary>
    /// These are static so scripts in the additive scenes can reach them; menuLevel is looked up by
    /// name after LevelSelect loads.
    /// </summary>
    public static GameObject menuLevel;
    public static GameObject menuLogo;
    public static GameObject menuGamePlay;
    public static bool gamePlayLoaded = false;
    public static bool menuLogoLoaded = false;
    /// <summary>
    /// Once LevelSelect has loaded, later Play presses reuse the existing list instead of loading
    /// the scene again.
    /// </summary>
    private bool gameLvlLoaded = false;

    /// <summary>
    /// This is the layer ButtonBack acts on, and each branch there checks it by reference.
    /// </summary>
    public GameObject lastActiveMenu;
    public GameObject exitPanel;

    public Button btnBack;

    public GameObject completedLvl;
    public Text levelTxt;

    void Start()
    {
        StartCoin();
        SetButtonAds();
        lastActiveMenu = menuMain;
    }

    void Update()
    {

        // While the notice is visible, a new hideNotif starts every frame, so the first one hides
        // it about 3 s after it appeared; once it is inactive, all of them are stopped by name.
        if (unlockNotif.activeSelf)
        {

            StartCoroutine("hideNotif");

        }
        else
        {

            StopCoroutine("hideNotif");

        }

        // With the logo list loaded, the bar shows the current level and Back targets the level
        // list, which is kept inactive underneath.
        if (menuLogoLoaded)
        {

            menuBarLvlTxt.text = "LEVEL " + ObscuredPrefs.GetInt("CurrentLevel");
            lastActiveMenu = menuLevel;
            menuLevel.SetActive(false);

        }
        else
        {

            menuBarLvlTxt.text = "LEVEL SELECT";

        }

        // During gameplay, Back targets the logo list while the gameplay menu is visible, and the
        // gameplay menu while it is hidden (as BuyCoin does).
        if (gamePlayLoaded)
        {

            if (menuGamePlay && menuGamePlay.activeSelf)
            {
                lastActiveMenu = menuLogo;
            }
            else
            {

                lastActiveMenu = menuGamePlay;

            }


        }

        // A value of 0 means sound on and 1 means off; any other value leaves the volume and the
        // label unchanged.
        if (ObscuredPrefs.GetInt("sounds") == 0)
        {
            AudioListener.volume = 1f;
            sndSide.text = "Sound On";
        }
        else if (ObscuredPrefs.GetInt("sounds") == 1)
        {
            AudioListener.volume = 0f;
            sndSide.text = "Sound Off";
        }

        sndSetting.text = sndSide.text;

        // Escape on the main menu asks to exit; anywhere else it steps back one layer.
        if (Input.GetKeyDown(KeyCode.Escape))
        {

            if (menuMain.activeSelf)
            {
                PanelShow(exitPanel);
            }
            else
            {
                ButtonBack();

            }



        }

    }


    IEnumerator hideNotif()
    {

        yield return new WaitForSeconds(3);
        PanelHide(unlockNotif);

    }

    public void ShowNotif()
    {

        PanelShow(unlockNotif);

    }

    public void ButtonSettings()
    {

        if (settingPanel.activeSelf)
        {

            PanelHide(settingPanel);

        }
        else
        {

            PanelShow(settingPanel);

        }

    }

    public void ButtonSound()
    {

        if (ObscuredPrefs.GetInt("sounds") == 1)
        {
            ObscuredPrefs.SetInt("sounds", 0);
        }
        else if (ObscuredPrefs.GetInt("sounds") == 0)
        {
            ObscuredPrefs.SetInt("sounds", 1);
        }

    }

    public void ButtonBack()
    {

        // From the first layer, Back closes the coin panel or the level list, then restores the
        // main and side menus and the banner.
        if (lastActiveMenu == menuMain)
        {

            if (getCoinPanel.activeSelf)
            {
                PanelHide(getCoinPanel);
                PanelHide(menuBar);
            }
            else if (menuLevel.activeSelf)
            {

                PanelHide(menuLevel);
                // LevelMenuUI is disabled so that its OnEnable replays the entry animations the
                // next time the list is shown.
                menuLevel.GetComponent<LevelMenuUI>().enabled = false;

                BGSound.fadeIn = true;

                PanelHide(menuBarLvl);

            }

            PanelShow(lastActiveMenu);
            PanelShow(menuSide);

            GameObject.Find("AdHandler").GetComponent<AdHandler>().ShowBanner();
        }
        else if (lastActiveMenu == menuLevel)
        {

            // The coin panel opened over the level or logo list closes back onto that list.
            if (getCoinPanel.activeSelf)
            {
                PanelHide(getCoinPanel);
                BarJCoinHide();
                // The early return keeps lastActiveMenu at menuLevel, so the next Back leaves the
                // logo list.
                if (menuLogoLoaded)
                {
                    PanelShow(menuLogo);
                    return;
                }
            }

            // Leaving the logo list unloads its scene and clears the flag, so Update stops
            // pointing Back at the level list.
            if (menuLogo && menuLogo.activeSelf)
            {

                menuLogoLoaded = false;
                Application.UnloadLevel("LogoSelect");
            }


            PanelShow(lastActiveMenu);

            menuLevel.GetComponent<LevelMenuUI>().enabled = true;

            // With the level list showing again, the next Back goes to the main menu.
            lastActiveMenu = menuMain;

            GameObject.Find("AdHandler").GetComponent<AdHandler>().HideBanner();
        }
        else if (lastActiveMenu == menuLogo)
        {

            // Leaving gameplay unloads its scene, shows the logo list and makes the level list the
            // next Back target.
            if (menuGamePlay.activeSelf)
            {

                BarJCoinHide();
                Application.UnloadLevel("GamePlay_UI");
                gamePlayLoaded = false;

                PanelShow(lastActiveMenu);

                lastActiveMenu = menuLevel;

                System.Random rnd = new System.Random();
                // Next(0, 4) returns 0 to 3, so the interstitial is shown on about one exit in
                // four.
                int r = rnd.Next(0, 4);

                if (r == 2)
                {
                    GameObject.Find("AdHandler").GetComponent<AdHandler>().ShowInterstisial();
                }

                GameObject.Find("AdHandler").GetComponent<AdHandler>().DestroyNative();
                GameObject.Find("AdHandler").GetComponent<AdHandler>().RequestNativeExpressAdView();
            }


        }
        else if (lastActiveMenu == menuGamePlay)
        {
            // Closing the coin panel over gameplay reactivates the gameplay menu that BuyCoin hid.
            if (getCoinPanel.activeSelf)
            {
                if (menuGamePlay)
                {
                    menuGamePlay.SetActive(true);
                }
                PanelHide(getCoinPanel);

                GameObject.Find("AdHandler").GetComponent<AdHandler>().ShowBanner();
            }

            lastActiveMenu = menuLogo;

            PanelShow(lastActiveMenu);

        }

    }

    /// <summary>
    /// These two methods swap between the coin bar and the level bar.
    /// </summary>
    public void BarJCoinShow()
    {

        PanelHide(menuBarLvl);
        PanelShow(menuBar);

    }

    public void BarJCoinHide()
    {

        PanelHide(menuBar);
        PanelShow(menuBarLvl);

    }

    /// <summary>
    /// Opens the coin panel over whichever layer is visible, hides that layer and records it in
    /// lastActiveMenu so ButtonBack can restore it.
    /// </summary>
    public void BuyCoin()
    {

        PanelHide(menuSide);
        PanelShow(menuBar);

        PanelShow(getCoinPanel);

        if (menuLevel && menuLevel.activeSelf)
        {

            PanelHide(menuLevel);
            menuLevel.GetComponent<LevelMenuUI>().enabled = false;
            PanelHide(menuBarLvl);
            lastActiveMenu = menuLevel;
        }

        if (menuLogoLoaded && menuLogo.activeSelf)
        {

            PanelHide(menuBarLvl);
            menuLogo.SetActive(false);
        }



        // This check comes last, so during gameplay lastActiveMenu ends as menuGamePlay even if
        // the level branch also ran.
        if (gamePlayLoaded)
        {

            lastActiveMenu = menuGamePlay;

            if (menuGamePlay.activeSelf)
            {
                menuGamePlay.SetActive(false);
            }

        }

    }

    public void ButtonPlay()
    {

        GameObject.Find("AdHandler").GetComponent<AdHandler>().HideBanner();

        PanelHide(menuMain);
        BGSound.fadeIn = false;

        // Loading.start keeps the loading screen's back button disabled until the level list is
        // ready: WaitAnim clears it on reuse, and Loading's coroutine clears it on the first load.
        Loading.start = true;

        if (!gameLvlLoaded)
        {

            StartCoroutine(LoadLevelSel());

        }
        else
        {

            PanelShow(menuLevel);
            menuLevel.GetComponent<LevelMenuUI>().enabled = true;

            StartCoroutine(WaitAnim(menuLevel.GetComponent<Animator>()));
        }

        PanelShow(menuBarLvl);
    }

    IEnumerator LoadLevelSel()
    {

        // This 0.5 s wait is the same length MenuUI's hide takes to deactivate the main menu.
        yield return new WaitForSeconds(0.5f);
        AsyncOperation ao = Application.LoadLevelAdditiveAsync("LevelSelect");
        Loading.loadingBar = ao;
        Loading.activate = true;
        yield return ao;
        // GameObject.Find only returns active objects, so the loaded scene needs an active object
        // named MenuLevel.
        menuLevel = GameObject.Find("MenuLevel");

        gameLvlLoaded = true;
    }

    public void PlaySoundBtn()
    {
        GetComponent<AudioSource>().Stop();
        GetComponent<AudioSource>().clip = btnClip;
        GetComponent<AudioSource>().Play();
    }

    public void CatHappy()
    {

        cat.GetComponentInChildren<Animator>().SetTrigger("Happy");

    }

    /// <summary>
    /// Resets to the main menu from any layer and unloads whichever additive scenes are flagged;
    /// the LevelSelect scene stays loaded and is only hidden.
    /// </summary>
    public void ButtonHome()
    {

        PanelHide(menuBar);
        PanelHide(menuBarLvl);

        if (getCoinPanel.activeSelf)
        {
            PanelHide(getCoinPanel);
        }

        if (gameLvlLoaded)
        {

            PanelHide(menuLevel);
            menuLevel.GetComponent<LevelMenuUI>().enabled = false;

        }

        if (menuLogoLoaded)
        {

            Application.UnloadLevel("LogoSelect");
            menuLogoLoaded = false;
        }

        if (gamePlayLoaded)
        {

            Application.UnloadLevel("GamePlay_UI");
            gamePlayLoaded = false;
        }

        

        BGSound.fadeIn = true;

        PanelShow(menuMain);
        PanelShow(menuSide);

        lastActiveMenu = menuMain;

        GameObject.Find("AdHandler").GetComponent<AdHandler>().ShowBanner();

    }

    public void SetButtonAds()
    {

        if (ObscuredPrefs.GetInt("AdsFree") == 1)
        {

            Destroy(btnAds);
            Destroy(btnAdsGetCoin);

        }

    }

    public void SetBtnBack(bool isTrue)
    {

        if (isTrue)
        {
            btnBack.interactable = true;
        }
        else
        {
            btnBack.interactable = false;
        }

    }

    IEnumerator WaitAnim(Animator anim)
    {

        // Waits the length of the current state on layer 0 plus 0.5 s, so a 1 s show animation
        // re-enables the back button after 1.5 s.
        yield return new WaitForSeconds(anim.GetCurrentAnimatorStateInfo(0).length + 0.5f);
        Loading.start = false;

    }

    /// <summary>
    /// Grants 50 coins only while the StartCoin key isn't 1, then sets it so the grant isn't
    /// repeated.
    /// </summary>
    void StartCoin()
    {

        if (ObscuredPrefs.GetInt("StartCoin") != 1)
        {

            GlobalValue.AddCoin(50);

            ObscuredPrefs.SetInt("StartCoin", 1);

        }


    }

    public bool getCoinState()
    {
        return getCoinPanel.activeSelf;

    }

    public void CompleteLvlShow(int level)
    {

        levelTxt.text = "LEVEL " + level;

        PanelShow(completedLvl);

    }

    public void ClaimCompletedLvl()
    {

        GlobalValue.AddCoin(50);

        PanelHide(completedLvl);
        // ButtonBack runs 0.4 s after the completion panel starts hiding.
        Invoke("ButtonBack", 0.4f);
    }

}
