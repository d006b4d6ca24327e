using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows coinAda when the stored balance covers coinReq, otherwise coinGAda; it is checked every
/// frame so it follows purchases and spending.
/// </summary>
public class HintBtnHandler : MonoBehaviour {
	public int coinReq;
	public Text coinReqTxt;

	public GameObject coinAda, coinGAda;
	
	// Use this for initialization
	void Start () {
		coinReqTxt.text = coinReq.ToString ();
	}
	
	// Update is called once per frame
	void Update () {
		if(ObscuredPrefs.GetInt("Coin") >= coinReq){
			coinAda.SetActive (true);
			coinGAda.SetActive (false);
		}else{
			coinAda.SetActive (false);
			coinGAda.SetActive (true);
		}
	}
}
