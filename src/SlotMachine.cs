/*
 * Runs a six-prize coin slot. arraySlot holds 2, 5, 7, 10, 20 and 50, and arrayTextSlot shows them
 * as a wheel with the chosen prize in text slot 3. ButtonSpin picks a prize at once, waits one
 * second and then redraws; GetCoinVal returns the last prize. The first spin in this component's
 * lifetime gives 20 or 50, and later spins give 2, 5 or 7. Disabling the component resets the
 * display to index 0 but not the spin count.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SlotMachine : MonoBehaviour
{

    public Text[] arrayTextSlot;

    private int[] arraySlot;
    private int coinGet;
    private int indexSlotSel;

    public AudioClip roll, stop;

    private int jumlahSpin;

    // Use this for initialization
    void Awake()
    {

        arraySlot = new int[6];
        arraySlot[0] = 2;
        arraySlot[1] = 5;
        arraySlot[2] = 7;
        arraySlot[3] = 10;
        arraySlot[4] = 20;
        arraySlot[5] = 50;

        indexSlotSel = 0;

        InitiateSlotText();

    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDisable()
    {

        indexSlotSel = 0;
        InitiateSlotText();

    }

    /// <summary>
    /// Puts prize indexSlotSel in text 3 and the following prizes after it, wrapping both indices.
    /// For example, indexSlotSel = 4 gives texts 3, 4, 5, 0, 1, 2 the values 20, 50, 2, 5, 7, 10.
    /// arrayTextSlot needs at least six entries.
    /// </summary>
    public void InitiateSlotText()
    {

        int index = indexSlotSel;
        int textIndex = 3;

        for (int i = 0; i < arraySlot.Length; i++)
        {

            if (textIndex > arraySlot.Length - 1)
            {

                textIndex = textIndex - arraySlot.Length;

            }

            if (index > arraySlot.Length - 1)
            {

                index = index - arraySlot.Length;

            }

            // The "00" format pads to two digits, so 2 shows as 02.
            arrayTextSlot[textIndex].text = arraySlot[index].ToString("00");

            index++;
            textIndex++;

        }

    }

    public void RandomSlot()
    {

        if (jumlahSpin == 0)
        {
            // Integer Random.Range(3, 6) returns 3 to 5, which is the prize 10, 20 or 50.
            indexSlotSel = Random.Range(3, 6);
        }
        else
        {
            indexSlotSel = Random.Range(0, 3);
        }

        coinGet = arraySlot[indexSlotSel];

        jumlahSpin++;

    }

    public void ButtonSpin()
    {

        StartCoroutine("StartSpinning");

    }

    IEnumerator StartSpinning()
    {

        RandomSlot();

        // coinGet is already set here, but the display only changes after this second.
        yield return new WaitForSeconds(1);

        InitiateSlotText();

    }

    public int GetCoinVal()
    {

        return coinGet;

    }

    public void SFXRoll()
    {

        GetComponent<AudioSource>().clip = roll;
        GetComponent<AudioSource>().Play();

    }

    public void SFXStop()
    {

        GetComponent<AudioSource>().clip = stop;
        GetComponent<AudioSource>().Play();

    }
}
