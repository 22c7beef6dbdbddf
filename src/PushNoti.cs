/*
 * Copies the saved notification-off setting into a static flag on Awake.
 */
using UnityEngine;

public class PushNoti : MonoBehaviour {

	public static bool isOffNoti = false;
	// Use this for initialization
	void Awake () {
		// With no saved key, the flag keeps its current value.
		if(PlayerPrefs.HasKey("isOffNoti")){
			if(PlayerPrefs.GetInt("isOffNoti") == 1)
				isOffNoti = true;
			else
				isOffNoti = false;
		}		
	}
}
