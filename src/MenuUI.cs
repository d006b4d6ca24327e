/*
 * Base class for the menu scripts. It holds the shared bar, side menu and coin panel references
 * and provides the show and hide helpers the subclasses use. PanelShow activates a panel
 * immediately and sets its Animator's "Show" flag. PanelHide clears the flag and deactivates the
 * panel 0.5 s later, leaving time for an exit animation. The remaining methods open store, share
 * and policy links or quit the app.
 */
using UnityEngine;
using System.Collections;

public class MenuUI : MonoBehaviour
{

    public GameObject menuBar;
    public GameObject menuSide;
    public GameObject getCoinPanel;

    public void ButtonBack()
    { }

    public void PanelShow(GameObject panel)
    {

        panel.SetActive(true);

        if (panel.GetComponent<Animator>())
        {
            panel.GetComponent<Animator>().SetBool("Show", true);
        }

    }

    public void PanelHide(GameObject panel)
    {

        // The coroutine runs on this component, so deactivating or destroying its object within
        // 0.5 s leaves the panel active.
        StartCoroutine(Hide(panel));

    }

    IEnumerator Hide(GameObject panel)
    {

        if (panel.GetComponent<Animator>())
        {
            panel.GetComponent<Animator>().SetBool("Show", false);
        }


        // A PanelShow on the same panel during this wait is undone when this coroutine deactivates
        // the panel.
        yield return new WaitForSeconds(0.5f);
        panel.SetActive(false);

    }

    public void ShareLink()
    {

        GameObject.Find("AndroidNative").GetComponent<AndroidNative>().ShareText("Logo Quiz 2", "https://play.google.com/store/apps/details?id=com.minonia.logoquiz2reborn");

    }

    public void GameLink(string packageId)
    {

        Application.OpenURL("market://details?id=" + packageId);

    }

    public void RateGame()
    {

        Application.OpenURL("market://details?id=com.minonia.logoquiz2reborn");

    }

    public void OpenPrivacyPolicy()
    {

        Application.OpenURL("http://www.quizstudio.example/privacy-policy/");

    }

    public void ExitApp()
    {

        Application.Quit();

    }

}
