using UnityEngine;

public class Combo : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Target for an animation event; it hides the combo display.
	/// </summary>
	public void _disable()
	{
		this.gameObject.SetActive(false);
	}
}
