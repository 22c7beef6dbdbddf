/*
 * Handles the attacking part of Enemy6. Its first Platform collision to the left of the camera
 * spawns a chain effect and calls EndAttack on the enemy. A PlayerAttack trigger spawns a hit
 * effect and destroys only this part.
 */
using UnityEngine;

public class Enemy6Collider : MonoBehaviour {

	bool first = true;
	public GameObject effChain;
	public Enemy6 ene6class;
	public GameObject effCH;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
	void OnCollisionEnter2D(Collision2D coll){
		if (coll.gameObject.tag == "Platform") {
			// The first flag keeps later platform contacts from spawning more effects.
			if(transform.position.x <= MainCamera.position.x && first){
				first = false;
				Instantiate (effChain, transform.position + Vector3.up * 0.5f, Quaternion.identity);
				ene6class.EndAttack ();
			}
		}
	}
	void OnTriggerEnter2D(Collider2D coll){

		if (coll.tag == "PlayerAttack") {
			Instantiate(effCH, transform.position+Vector3.up*0.5f ,Quaternion.identity);
			Destroy(gameObject);
		}
	}
}
