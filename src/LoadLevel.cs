using UnityEngine;

/// <summary>
/// Loading panel: opening it loads the scene numbered levelLoad.
/// </summary>
public class LoadLevel : MonoBehaviour {
	public static int levelLoad = 0;

	void OnEnable() {
		Application.LoadLevel(levelLoad);
	}
}
