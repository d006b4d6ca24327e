/*
 * Shows a progress bar for whatever AsyncOperation other scripts place in the static loadingBar.
 * Callers set loadingBar first and then activate. Update then shows the panel and starts
 * LevelCoroutine, which scales the bar until the operation is done and clears both flags. While
 * start is set, the back button is not interactable.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    public Image progress;
    public GameObject panel;

    public static AsyncOperation loadingBar;
    public static bool activate = false;
    public static bool start = false;

    public Button btnBack;

    void Start()
    {
        // Statics outlive scene loads, so Start resets them along with the bar.
        progress.transform.localScale = new Vector2(0, 1);
        activate = false;
        start = false;
    }

    void Update()
    {
        if (btnBack != null)
        {
            if (start)
                btnBack.interactable = false;
            else
                btnBack.interactable = true;
        }

        if (activate)
        {
            panel.SetActive(true);
            StartCoroutine(LevelCoroutine());
        }
        else
        {
            progress.transform.localScale = new Vector2(0, 1);
            panel.SetActive(false);
        }
    }

    IEnumerator LevelCoroutine()
    {

        while (!loadingBar.isDone)
        {
            // Dividing by 0.9 maps a progress of 0.9 to full width, so 0.45 gives a half-width
            // bar.
            progress.transform.localScale = new Vector2(loadingBar.progress / 0.9f, 1);
            yield return null;
        }

        activate = false;
        start = false;

    }
}
