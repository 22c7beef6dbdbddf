/*
 * Moves an enemy left at speed units per second, hides it 15 units behind the camera, and damages
 * any Player entering its trigger.
 */
using UnityEngine;

public class EnemyMoto : MonoBehaviour {
	public float speed = 5;

	public int dame = 10;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.position.x <= MainCamera.position.x - 15) {
			gameObject.SetActive(false);

		}
		transform.Translate (Vector3.left * Time.deltaTime * speed);
		// The shared engine AudioSource plays while this enemy is within 15 units of the camera on
		// x and stops otherwise. It is started only when it is not already playing.
		if (transform.position.x >= MainCamera.position.x - 15 && transform.position.x <= MainCamera.position.x + 15) {
			if(!SoundManager.instance.enemymoto.isPlaying){
				SoundManager.instance.enemymoto.PlayClip();
			}
		}

		else {
			if(SoundManager.instance.enemymoto.isPlaying){
				SoundManager.instance.enemymoto.Stop();
			}
		}
	}
	void OnTriggerEnter2D(Collider2D coll){
		if(coll.GetComponent<Player>()!=null){
			coll.GetComponent<Player>().TakeDame(dame);
		}
	}
}
