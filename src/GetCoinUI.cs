/*
 * Runs a coin-earning screen: a slot machine spun and stopped through an Animator bool, a free/buy
 * panel switch that also toggles the ad banner, a one-time social reward, and a rewarded-video
 * button held back by a cooldown. Spin and stop are staggered by coroutines so only one of the two
 * buttons shows at a time, and stopping credits the machine's coin value through GlobalValue. The
 * cooldown lives in ObscuredPrefs as a second of day plus a day of year; DisableVideoRewarded
 * writes it and GetTimeVideo re-reads it every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using CodeStage.AntiCheat.ObscuredTypes;

public class GetCoinUI : MonoBehaviour {
	public GameObject slot_machine, buttonSpin, buttonStopSpin, buttonBGFree, buttonBGBuy, freePanel, buyPanel;
	public SlotMachine slotScript;

	//rewarded
	public GameObject btnLikeFB,btnWatch, btnWatchDisable;
	public Text textCDWatch;
	public ParticleSystem sparkle;

	// Use this for initialization
	void Start () {
		SetLikeFB ();
		SetWatchAds ();
		sparkle.GetComponent<Renderer> ().sortingOrder = 8;
	}

	void OnEnable () {
		
	}

	void OnDisable(){
		buttonSpin.SetActive (true);
		buttonStopSpin.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		// When the machine is hidden mid-spin, pending spin coroutines are cancelled, so a
		// ButtonSpinShow that has not reached AddCoin credits nothing, and the buttons return to
		// their idle state.
		if (!slot_machine.activeInHierarchy) {
			StopAllCoroutines ();
			buttonSpin.SetActive (true);
			buttonStopSpin.SetActive (false);
		}
		GetTimeVideo ();

	}

	public void activatePanel(bool panel){
		// True shows the free panel and disables its own tab; false shows the buy panel. The
		// banner is shown only alongside the free panel.
		buttonBGFree.GetComponentInChildren<Button> ().interactable = !panel;
		freePanel.SetActive (panel);
		buttonBGBuy.GetComponentInChildren<Button> ().interactable = panel;
		buyPanel.SetActive (!panel);
		if (!panel) {
			GameObject.Find ("AdHandler").GetComponent<AdHandler> ().HideBanner ();
		} else {
			GameObject.Find ("AdHandler").GetComponent<AdHandler> ().ShowBanner ();
		}
	}

	IEnumerator ButtonSpinHide(){
		buttonSpin.SetActive (false);
		yield return new WaitForSeconds (1.2f);
		buttonStopSpin.SetActive (true);
	}

	/// <summary>
	/// Stop hides at once, the sound plays at 0.5 s, and the spin button, coin credit and
	/// interstitial come at 1.2 s, matching ButtonSpinHide's delay.
	/// </summary>
	IEnumerator ButtonSpinShow(){
		buttonStopSpin.SetActive (false);
		yield return new WaitForSeconds (0.5f);
		GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (0.7f);
		buttonSpin.SetActive (true);
		GlobalValue.AddCoin (slotScript.GetCoinVal());
		GameObject.Find ("AdHandler").GetComponent<AdHandler> ().ShowInterstisial ();
	}

	public void ButtonSpin(bool spin){
		slot_machine.GetComponent<Animator> ().SetBool ("Spin", spin);
		if (spin) {
			StartCoroutine ("ButtonSpinHide");
		} else {
			StartCoroutine ("ButtonSpinShow");
		}
	}

	//Button
	public void LikeFB(){
		Application.OpenURL ("fb://page/000000000000000");
		ObscuredPrefs.SetInt ("LikeFB", 1);
		GlobalValue.AddCoin (30);
		SetLikeFB ();
	}

	//Set Button Free
	private void SetLikeFB(){
		if (ObscuredPrefs.GetInt ("LikeFB") == 1) {
			Destroy (btnLikeFB);
		}
	}

	public void SetWatchAds(){
		// A nonzero Rewarded value found at start begins the cooldown and is then cleared, so it
		// is applied only once.
		if (ObscuredPrefs.GetInt ("Rewarded") >= 1) {
			DisableVideoRewarded ();
			ObscuredPrefs.SetInt ("Rewarded", 0);
		}
	}

	//CountDown Video
	public void GetTimeVideo(){
		int nextVideo = ObscuredPrefs.GetInt ("NextVideo");
		int lastDayVideo = ObscuredPrefs.GetInt ("LastDayVideo");
		int dayNow = DateTime.Now.DayOfYear;
		int timeNow = (int)DateTime.Now.TimeOfDay.TotalSeconds;
		// When the stored day differs from today, now is moved a day ahead. Example: a cooldown
		// set at 86300 s stores 86600 on day 40, and at 100 s on day 41 now becomes 86500, leaving
		// 100 s.
		if (lastDayVideo != dayNow) {
			timeNow += 86400;//24 hour
		}
		int timeLeft = nextVideo - timeNow;
		if (timeLeft < 0) {
			btnWatch.SetActive (true);		
			btnWatchDisable.SetActive (false);
		} else {
			btnWatch.SetActive (false);		
			btnWatchDisable.SetActive (true);
		}
		if (btnWatchDisable.activeSelf) {
			// Example: a timeLeft of 150 shows "02:30". The arguments are already zero-padded
			// strings.
			textCDWatch.text = string.Format ("{0:00}:{1:00}", ((timeLeft / 60) % 60).ToString ("D2"), (timeLeft % 60).ToString ("D2"));
		}
	}

	public void DisableVideoRewarded(){
		// Near midnight this can exceed 86400; GetTimeVideo's day shift is compared against it.
		ObscuredPrefs.SetInt ("NextVideo", (int)DateTime.Now.TimeOfDay.TotalSeconds + 300);
		ObscuredPrefs.SetInt ("LastDayVideo", DateTime.Now.DayOfYear);
		btnWatch.SetActive (false);		
		btnWatchDisable.SetActive (true);
	}
}
