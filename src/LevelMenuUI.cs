/*
 * Builds the level list once and replays its entry animations each time the menu is re-enabled.
 * Start instantiates jmlLvl copies of lvlPrefab under lvlParent, passes each copy's first-child
 * Level component its number, a cycled colour and icon, the shared lock visuals and a logo count,
 * and then schedules its Animator's "Active" flag with a growing delay. OnEnable walks the
 * children already under lvlParent and sets the same flag again. Both paths go through PlayAnim,
 * which only waits and then sets the bool.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class LevelMenuUI : MonoBehaviour
{

    public Color[] bgColor;
    public Sprite[] iconSprites;
    public Sprite iconLock;
    public Color bgLock;

    public ScrollRect scrollR;

    public GameObject lvlPrefab;
    public GameObject lvlParent;

    public int jmlLvl;
    public int completeToUnlock;

    private int jumlahLogo;

    void Start()
    {
        ObscuredPrefs.SetInt("IsOpen1", 1);

        for (int i = 0; i < jmlLvl; i++)
        {

            GameObject go = Instantiate(lvlPrefab);
            go.transform.parent = lvlParent.transform;
            GameObject goChild = go.transform.GetChild(0).gameObject;
            if (i < jmlLvl - 1)
            {

                // Every level but the last gets 50 logos and the last gets 49, so jmlLvl = 3 gives
                // 50, 50, 49.
                jumlahLogo = 50;

            }
            else
            {

                jumlahLogo = 49;

            }

            Level lvl = goChild.GetComponent<Level>();
            // The modulo cycles the arrays, so with 4 colours level 6 (i = 5) gets bgColor[1]; an
            // empty array would throw here.
            lvl.InitiateData(i + 1, "Level " + (i + 1), bgColor[i % (bgColor.Length)], iconSprites[i % (iconSprites.Length)], bgLock, iconLock, jumlahLogo, completeToUnlock);

            // The delay is (i + 1) / 9 seconds, so the tenth item waits about 1.1 s.
            StartCoroutine(PlayAnim(go.GetComponent<Animator>(), true, (i + 1) / 9f));
        }

        scrollR.verticalScrollbar.value = 1;
        Resources.UnloadUnusedAssets();
    }

    void OnDisable()
    {
    }

    void OnEnable()
    {

        for (int i = 0; i < lvlParent.transform.childCount; i++)
        {
            Debug.Log(lvlParent.transform.GetChild(i).name + i);
            GameObject lvlButton = lvlParent.transform.GetChild(i).gameObject;


            // Because of i % 7 the eighth button waits 1/9 s again, so the stagger restarts every
            // seven buttons.
            StartCoroutine(PlayAnim(lvlButton.GetComponent<Animator>(), true, ((i % 7) + 1) / 9f));
        }
    }

    IEnumerator PlayAnim(Animator obj, bool active, float t)
    {
        yield return new WaitForSeconds(t);
        obj.SetBool("Active", active);
    }
}
