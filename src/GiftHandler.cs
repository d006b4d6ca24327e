using UnityEngine;
using UnityEngine.UI;

public class GiftHandler : MonoBehaviour {
	public AudioClip showGift;
	public AudioClip openGift;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Both gift sounds share one AudioSource, so starting one cuts off the other.
	/// </summary>
	public void SfxShowGift(){
		GetComponent<AudioSource> ().clip = showGift;
		GetComponent<AudioSource> ().Play ();
	}

	public void SfxOpenGift(){
		GetComponent<AudioSource> ().clip = openGift;
		GetComponent<AudioSource> ().Play ();
	}

}
