using UnityEngine;

/// <summary>
/// Gun pick-up effect: flies to its weapon button and hides there.
/// </summary>
public class EffGun : MonoBehaviour {
	public Transform target;
	public float speed = 20;

	void Update() {
		transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
		if(transform.position.x == target.position.x && transform.position.y == target.position.y)
			gameObject.SetActive(false);
	}
}
