/*
 * Handles the gameplay screen's buttons, sounds and notices, and hands navigation and the coin
 * panel to the MainMenuUI on the "Scripts" object. OnEnable publishes its parent as
 * MainMenuUI.menuGamePlay, which MainMenuUI uses to decide where Back leads. ButtonContinue reads
 * counters keyed by Game_Handler.currentLevel. When the LevelWord count reaches jumlahLogo it
 * returns to the logo list; otherwise it reloads GamePlay_UI for the next logo. A matching
 * CompletedLogo count also shows the level-complete panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class PlayUI : MenuUI
{

    public Animator levelAnim;
    public GameObject sceneObj;

    public AudioClip[] rightClip;
    public AudioClip wrongClip;

    public GameObject notifRate;
    public GameObject notifCoin;

    private MainMenuUI mainS;

    void OnEnable()
    {
        // This runs on every enable, so each reloaded gameplay scene replaces the shared
        // reference.
        MainMenuUI.menuGamePlay = transform.parent.gameObject;
    }

    void Start()
    {
        levelAnim.SetTrigger("Show");
        // Start borrows the main scene's bar and coin panel, so PanelShow and PanelHide here act
        // on those objects.
        menuBar = GameObject.Find("MenuBar");
        mainS = GameObject.Find("Scripts").GetComponent<MainMenuUI>();
        getCoinPanel = mainS.getCoinPanel;
    }

    public void ButtonGetCoin(bool state)
    {
        mainS.BuyCoin();
        getCoinPanel.GetComponent<GetCoinUI>().activatePanel(state);
    }

    public void LogoZoom(bool inOut)
    {

        levelAnim.SetBool("LogoZoom", inOut);
    }

    public void HideMenuBar()
    {

        PanelHide(menuBar);

    }

    public void ShowMenuBar()
    {

        PanelShow(menuBar);

    }

    public void ButtonContinue()
    {

        ShowMenuBar();
        GameObject.Find("AdHandler").GetComponent<AdHandler>().DestroyNative();
        GameObject.Find("AdHandler").GetComponent<AdHandler>().RequestNativeExpressAdView();

        // When the LevelWord counter for the current level equals Game_Handler.jumlahLogo,
        // Continue goes back instead of loading another logo.
        if (ObscuredPrefs.GetInt("LevelWord" + Game_Handler.currentLevel) == Game_Handler.jumlahLogo)
        {
            //-Back to logo select
            mainS.ButtonBack();

        }
        else
        {
            //-next logo
            ShowMenuBar();

            // The next logo comes from a new additive load of GamePlay_UI, which starts before the
            // current scene is unloaded by name.
            Destroy(sceneObj);

            StartCoroutine(NextLogo());

            Application.UnloadLevel("GamePlay_UI");
        }

        //Logo completed check
        if (ObscuredPrefs.GetInt("CompletedLogo" + Game_Handler.currentLevel) == Game_Handler.jumlahLogo)
        {

            mainS.CompleteLvlShow(Game_Handler.currentLevel);

        }

    }

    IEnumerator NextLogo()
    {

        MainMenuUI.gamePlayLoaded = false;
        AsyncOperation ao = Application.LoadLevelAdditiveAsync("GamePlay_UI");
        Loading.loadingBar = ao;
        Loading.activate = true;
        // The flag is set true as soon as the load starts, before the new scene has finished
        // loading.
        MainMenuUI.gamePlayLoaded = true;
        yield return ao;


    }

    public void ButtonBack()
    {

        mainS.ButtonBack();

    }

    public void WrongAnswer()
    {

        levelAnim.SetTrigger("Wrong");
        ActiveHintAnim(true);

        GetComponent<AudioSource>().clip = wrongClip;
        GetComponent<AudioSource>().Play();

    }

    public void ActiveHintAnim(bool active)
    {

    }

    public void ShareFB()
    {

        StartCoroutine(PostScreenshot());

    }
    private IEnumerator PostScreenshot()
    {

        // The screenshot is written at the end of the frame, so the share waits for the next one.
        Application.CaptureScreenshot("LogoQuiz2.png");
        yield return null;

        GameObject.Find("AndroidNative").GetComponent<AndroidNative>().ShareImage(Application.persistentDataPath + "/LogoQuiz2.png",
            "Logo Quiz 2", "Logo Quiz 2",
            "\nwhat is the name of this logo?\n\nhttps://play.google.com/store/apps/details?id=com.minonia.logoquiz2reborn");
    }

    public void SoundRightAnswer()
    {

        // Integer Random.Range excludes its maximum, so only rightClip[0] and rightClip[1] are
        // played, and the array needs at least two clips.
        GetComponent<AudioSource>().clip = rightClip[Random.Range(0, 2)];
        GetComponent<AudioSource>().Play();

    }

    public void ShowNotifRate()
    {

        PanelShow(notifRate);

    }

    public void ShowNotifCoin()
    {

        PanelShow(notifCoin);

    }

    public void RateYes()
    {

        RateGame();
        // Both answers set Rated, which stops SplashScreen from counting opens toward the rating
        // notice.
        ObscuredPrefs.SetInt("Rated", 1);

    }

    public void RateNo()
    {

        ObscuredPrefs.SetInt("Rated", 1);

    }
}
