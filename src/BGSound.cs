using UnityEngine;

/// <summary>
/// Background music; MainMenuUI turns fadeIn off when the level list opens and on again on the
/// main menu.
/// </summary>
public class BGSound : MonoBehaviour {
	public static bool fadeIn = true;

	// Update is called once per frame
	void Update () {
		AudioSource music = GetComponent<AudioSource> ();
		if (fadeIn) {
			music.volume += Time.deltaTime;
		} else {
			music.volume -= Time.deltaTime;
		}
	}
}
