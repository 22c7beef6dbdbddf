using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a message, such as the word challenge's progress, for a few seconds.
/// </summary>
public class MessageBox : MonoBehaviour {
	public Text text;
	public float time = 3;

	public void AddMessage(string message) {
		text.gameObject.SetActive(true);
		text.text = message;
		CancelInvoke("Hide");
		Invoke("Hide", time);
	}

	void Hide() {
		text.gameObject.SetActive(false);
	}
}
