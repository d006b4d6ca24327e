using UnityEngine;
using System.Linq;

using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Holds the logos of the level being played, in the same order as LogoMenu shows them, so logo
/// button n and gameplay logo n are the same logo.
/// </summary>
public class WordDatabase : MonoBehaviour {
	public Sprite[] image;

	// Filled in Awake so Game_Handler.Start finds it ready.
	void Awake () {
		image = Resources.LoadAll<Sprite> ("Level" + ObscuredPrefs.GetInt ("CurrentLevel")).OrderBy (sprite => getNumber (sprite.texture.name)).ToArray ();
	}

	private int getNumber(string name){
		return int.Parse (name.Substring (0, name.IndexOf ("_")));
	}
}
