/*
 * Builds the logo grid for the level saved as CurrentLevel. Awake reads that level. Start loads
 * its sprites from Resources, orders them by numeric prefix and creates one named button per
 * sprite. logoCheck styles each button from its saved star, and UpdateLogo reapplies that styling
 * to one button found by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using CodeStage.AntiCheat.ObscuredTypes;
using System.Linq;

public class LogoMenu : MenuUI {
	public Sprite[] image;
	public GameObject logoPrefab;
	public GameObject logoParent;
	public Sprite[] starSprites;
	public ScrollRect scrollR;

	public static int currentLevel ;

	public class ImagesLogo : IComparer 
	{
		int IComparer.Compare( System.Object x, System.Object y )  
		{
			// Parses the whole texture name as an integer, so only names that are plain numbers
			// work here.
			return( (new CaseInsensitiveComparer()).Compare( int.Parse ( ((Sprite) x).texture.name ), int.Parse ( ((Sprite) y).texture.name )) ); 
		}
	}

	//global gameobject
	void OnEnable(){
		MainMenuUI.menuLogo = this.transform.parent.gameObject;
	}

	//levelnum
	void Awake(){
		currentLevel = ObscuredPrefs.GetInt ("CurrentLevel");
	}

	// Use this for initialization
	void Start () {
		image = Resources.LoadAll<Sprite> ("Level"+currentLevel).OrderBy (sprite => getNumber(sprite.texture.name)).ToArray ();

		for (int i = 0; i < image.Length; i++) {
			GenerateLogo (image [i], i);
		}
		scrollR.verticalScrollbar.value = 1;
	}

	public void UpdateLogo(int num){
		GameObject logo = GameObject.Find ("logo_" + num);
		logoCheck (logo,num);
	}

	private void GenerateLogo(Sprite logo, int logoNum){
		GameObject LogoButton = Instantiate (logoPrefab);
		LogoButton.transform.parent = logoParent.transform;
		LogoButton.transform.localScale = new Vector3(1,1,1);
		// The sorted index becomes both the name "logo_i" and Logo's index, so UpdateLogo(i) and
		// the IsAnswered keys point at the same sprite.
		LogoButton.name = "logo_" + logoNum;

		Image icon = LogoButton.GetComponent<Image> ();
		icon.sprite = logo;

		LogoButton.GetComponent<Logo> ().SetLogo (logoNum);
		logoCheck (LogoButton, logoNum);
	}

	private void logoCheck(GameObject logo, int num){
		int star = ObscuredPrefs.GetInt ("IsAnswered"+currentLevel+"_"+num);
		// A nonzero IsAnswered value doubles as the index into starSprites. Answered buttons are
		// disabled and their star made visible.
		if (star != 0) {
			logo.GetComponent<Logo> ().check.SetActive (true);
			logo.GetComponent<Button> ().interactable = false;
			logo.GetComponent<Logo> ().star.color = Color.white;
			logo.GetComponent<Logo> ().star.sprite = starSprites [star];
		} else {
			logo.GetComponent<Logo> ().check.SetActive (false);
			logo.GetComponent<Button> ().interactable = true;
			logo.GetComponent<Logo> ().star.color = Color.clear;
		}
	}

	private void SortImage(){
		IComparer compare = new ImagesLogo ();
		System.Array.Sort( image, compare );

		// just test if they sort
		foreach (Sprite obj  in image) {
			Debug.Log ("obj = " + obj.name);
		}
	}

	private int getNumber(string name){
		// Takes the digits before the first underscore, so "12_name" gives 12. A name without an
		// underscore makes Substring throw.
		return int.Parse (name.Substring (0, name.IndexOf ("_")));
	}
}
