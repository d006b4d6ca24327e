using UnityEngine;

public class LocalNotifHandler : MonoBehaviour {
	// use this for initialization
	void Start () {
	}

	void OnNotificationIdLoaded(int notificationid){
		// An id of -1 means no notification opened the app, so only a real one pays 50 coins.
		if (notificationid != -1) {
			GlobalValue.AddCoin (50);
		}
	}
	// update is called once per frame
	void Update () {
		
	}
}
