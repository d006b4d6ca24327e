/*
 * Holds the shared coin and score totals. AddCoin, AddScore and MinCoin persist new targets in
 * ObscuredPrefs, while Update steps the displayed values one unit per frame toward those targets
 * and plays the coin clip after AddCoin. SetText loads the saved values and lines the display up
 * with the targets.
 */
using UnityEngine;
using UnityEngine.UI;

using CodeStage.AntiCheat.ObscuredTypes;

public class GlobalValue : MonoBehaviour {
	//Logo coin
	public static int coin;
	public static int score;
	public static int nextCoin;
	public static int nextScore;

	//UI coin
	public Text coinMenuBarText;
	public Text coinText,scoreText;

	private static bool coinSound;
	public AudioClip coinClip;

	// Use this for initialization
	void Start () {
		coinSound = false;
		SetText ();
	}
	
	// Update is called once per frame
	void Update () {
		if (coinSound) {
			GetComponent<AudioSource> ().Stop ();
			GetComponent<AudioSource> ().clip = coinClip;
			GetComponent<AudioSource> ().Play ();
			coinSound = false;
		}
		// Example: with coin 10 and nextCoin 12 the display shows 11, then 12. At 12 the increment
		// and the decrement below cancel in the same frame, so the value settles.
		if(coin <= nextCoin){
			coin++;
			if (coinText) {
				coinText.text = coin.ToString ("n0");	
			}
			coinMenuBarText.text = coin.ToString ("n0");
		}
		if(coin > nextCoin){
			coin--;
			coinMenuBarText.text = coin.ToString ("n0");
			if (coinText) {
				coinText.text = coin.ToString ("n0");
			}
		}
		if(score <= nextScore){
			score++;
			if (scoreText) {
				scoreText.text = score.ToString ("n0");	
			}
		}
		if(score > nextScore){
			score--;
			if (scoreText) {
				scoreText.text = score.ToString ("n0");	
			}
		}
	}

	public void SetText(){
		coin = ObscuredPrefs.GetInt ("Coin");
		score = ObscuredPrefs.GetInt ("Score");
		nextCoin = coin;
		nextScore = score;
		coinMenuBarText.text = coin.ToString ("n0");
		if (coinText) {
			coinText.text = coin.ToString ("n0");	
		}
		if (scoreText) {
			scoreText.text = score.ToString ("n0");	
		}
	}

	//Add Coin
	public static void AddCoin(int coinAdd){
		// Builds on the saved total rather than nextCoin, so storage updates at once while the
		// display catches up.
		nextCoin = ObscuredPrefs.GetInt ("Coin") + coinAdd;
		ObscuredPrefs.SetInt ("Coin", nextCoin);
		coinSound = true;
	}

	public static void AddScore(int scoreAdd){
		nextScore = ObscuredPrefs.GetInt ("Score") + scoreAdd;
		ObscuredPrefs.SetInt ("Score", nextScore);
	}

	public static void MinCoin(int value){
		nextCoin = ObscuredPrefs.GetInt ("Coin") - value;
		ObscuredPrefs.SetInt ("Coin", nextCoin);
	}
}
