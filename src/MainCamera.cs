using UnityEngine;

/// <summary>
/// Follows the hero's x at a fixed offset; position is read by the spawners and enemies.
/// </summary>
public class MainCamera : MonoBehaviour {
	public static Vector3 position;
	public Vector3 offset = new Vector3(5, 0, -10);

	void Awake() {
		Follow();
	}

	void Update() {
		Follow();
	}

	void Follow() {
		transform.position = new Vector3(Player.instance.transform.position.x + offset.x, offset.y, offset.z);
		position = transform.position;
	}
}
