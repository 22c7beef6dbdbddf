using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stage boss: stands ahead of the hero with its health bar shown, and each hit takes one health.
/// </summary>
public class Boss : MonoBehaviour {
	public int health;
	public GameObject healthbar;
	public float distance = 2;

	void OnEnable() {
		healthbar.SetActive(true);
		healthbar.GetComponent<Image>().fillAmount = health / 50f;
	}

	void OnDisable() {
		healthbar.SetActive(false);
	}

	void Update() {
		transform.position = new Vector3(Player.instance.transform.position.x + distance, -2.5f, 0);
	}

	public void TakeDame() {
		health--;
		healthbar.GetComponent<Image>().fillAmount = health / 50f;
		if(health <= 0) {
			SoundManager.instance.explosion.PlayClip();
			gameObject.SetActive(false);
		}
	}
}
