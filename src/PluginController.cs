/*
 * Keeps this object alive across scene loads from Awake on.
 */
using UnityEngine;

public class PluginController : MonoBehaviour {

	
	void Awake()
	{
		DontDestroyOnLoad(this);
	}


	
	
}
