/*
 * Drives one level button. InitiateData stores its colours, sprites, logo count and unlock
 * threshold, and writes 0 to the IsOpen and CompletedLogo keys when they are absent. UpdateLevel
 * then picks the locked, unlocked or completed look from those saved values, and it runs again on
 * every OnEnable. Selecting the level saves CurrentLevel and additively loads the LogoSelect
 * scene, sharing the load through Loading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using CodeStage.AntiCheat.ObscuredTypes;

public class Level : MonoBehaviour {
	//Button level
	public Image bg;
	public Image icon;
	public Text tittle, descToUnlock, progress,precentage;
	public RectTransform progressBar;
	public GameObject locked, unlocked, complete;
	public int lvlNum, completedLogo, jmlLogo, cmpltToUnlock;
	Sprite lvlIconSprite, lvlIconLock, lvlIconClear;
	Color lvlBgColor, lvlBgLock;

	// Use this for initialization
	void Start () {
		
	}
	
	public void InitiateData(int num, string tittleTxt, Color bgColor, Sprite iconSprite, Color bgLock, Sprite iconLock, int jumlahLogo, int completeToUnlock){
		//InitiateData
		lvlNum = num;
		lvlBgColor = bgColor;
		lvlIconSprite = iconSprite;
		lvlBgLock = bgLock;
		lvlIconLock = iconLock;
		jmlLogo = jumlahLogo;
		cmpltToUnlock = completeToUnlock;
		if (!ObscuredPrefs.HasKey ("IsOpen"+lvlNum)) {
			ObscuredPrefs.SetInt ("IsOpen"+lvlNum, 0);
		} 
		tittle.text = tittleTxt;
		GetProgress ();
		UpdateLevel ();
	}

	public void Selected(){
		Loading.start = true;
		GetComponent<AudioSource> ().Play ();
		StartCoroutine (LoadMenuLogo ());
	}

	private IEnumerator LoadMenuLogo(){
		MainMenuUI.menuLogoLoaded = false;
		yield return new WaitForSeconds (0.5f);
		MainMenuUI.menuLogoLoaded = true;
		// CurrentLevel is written before the load because LogoMenu.Awake reads it to choose which
		// level's logos to list.
		ObscuredPrefs.SetInt ("CurrentLevel", lvlNum);
		AsyncOperation ao = Application.LoadLevelAdditiveAsync ("LogoSelect");
		Loading.loadingBar = ao;
		Loading.activate = true;
		yield return ao;
	}

	//Progress
	private void GetProgress(){
		if (!ObscuredPrefs.HasKey ("CompletedLogo"+lvlNum)) {
			ObscuredPrefs.SetInt ("CompletedLogo"+lvlNum, 0);
		} 
	}

	//Update Progress
	private void UpdateLevel(){
		Button levelButton = this.GetComponent<Button> ();
		if (ObscuredPrefs.GetInt ("IsOpen" + lvlNum) == 0) {
			bg.color = lvlBgLock;
			icon.sprite = lvlIconLock;
			SetTampilan (true, false, false);
			levelButton.interactable = false;
		} else {
			bg.color = lvlBgColor;
			icon.sprite = lvlIconSprite;
			SetTampilan (false, true, false);
			levelButton.interactable = true;
		}
		completedLogo = ObscuredPrefs.GetInt ("CompletedLogo" + lvlNum);
		// A fully answered level overrides the open state and disables the button.
		if (completedLogo == jmlLogo) {
			icon.sprite = lvlIconSprite;
			levelButton.interactable = false;
			SetTampilan (false, false, true);
		}
		progress.text = completedLogo + "/" + jmlLogo;
		precentage.text = ((float)completedLogo / jmlLogo * 100f).ToString("F1") + "%";
		// The bar slides left by the unfinished share of its width: a width of 200 with 5 of 20
		// done gives 50 − 200 = −150.
		progressBar.anchoredPosition = new Vector3 (progressBar.rect.width * ((float)completedLogo / jmlLogo) - progressBar.rect.width , 0, 0);
		int completedAll = ObscuredPrefs.GetInt ("SemuaCompleted");
		// Example: level 3, with 10 answers per level and 12 answered overall, gives "Answer 8
		// logo to unlock this levels".
		descToUnlock.text = "Answer " +((lvlNum - 1) * cmpltToUnlock - completedAll) + " logo to unlock this levels";
	}

	private void SetTampilan(bool terkunci, bool kebuka, bool selesai){
		locked.SetActive (terkunci);
		unlocked.SetActive (kebuka);
		complete.SetActive (selesai);
	}

	void OnEnable(){
		UpdateLevel ();
	}
}
