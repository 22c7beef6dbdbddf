using UnityEngine;

public class BulletBoss3 : MonoBehaviour {

	/// <summary>
	/// A shot-down bullet disappears with the explosion sound.
	/// </summary>
	public void TakeDame() {
		SoundManager.instance.explosion.PlayClip();
		gameObject.SetActive(false);
	}
}
