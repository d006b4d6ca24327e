/*
 * One logo button. LogoMenu assigns its index through SetLogo. Selected saves that index under
 * LevelWord plus LogoMenu.currentLevel, waits half a second, then additively loads Gameplay_UI and
 * exposes the load through Loading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class Logo : MonoBehaviour {
	//button logo

	private int logoNum;
	public GameObject check;
	public Image star;

	public void SetLogo(int num){
		logoNum = num;
	}

	public void Selected(){
		Loading.start = true;
		StartCoroutine (LoadGamePlay ());
		MainMenuUI menuUI = GameObject.Find("Scripts").GetComponent<MainMenuUI>();
		menuUI.BarJCoinShow ();
		menuUI.PlaySoundBtn ();
	}

	private IEnumerator LoadGamePlay(){
		MainMenuUI.gamePlayLoaded = false;
		yield return new WaitForSeconds (0.5f);
		ObscuredPrefs.SetInt("LevelWord" + LogoMenu.currentLevel,logoNum);
		AsyncOperation ao = Application.LoadLevelAdditiveAsync ("Gameplay_UI");
		Loading.loadingBar = ao;
		Loading.activate = true;
		MainMenuUI.gamePlayLoaded = true;
		yield return ao;

	}
}
