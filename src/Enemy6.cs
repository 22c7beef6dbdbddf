/*
 * Drives a Spine-animated enemy that idles and, each frame, casts two leftward rays until one
 * hits. A hit starts a one-shot attack and ends the search. Attack2 and EndAttack are called from
 * outside this class, and Enemy6Collider calls EndAttack. When the enemy falls 15 units behind the
 * camera it deactivates itself, and OnDisable then resets its flags, removes it from the
 * GameController pool and destroys it.
 */
using UnityEngine;

public class Enemy6 : MonoBehaviour {
	private bool die;

	public SpineAM idleAM;
	public SpineAM attackAM;
	public SpineAM dieAM;

	SkeletonAnimation _animation;

	/// <summary>
	/// Attack clears this flag, so the ray search in Update stops after the first hit.
	/// </summary>
	bool find = true;

	public int dame = 10;
	public float findrange = 4f;
	// Use this for initialization
	void Start () {
		
		_animation = GetComponent<SkeletonAnimation>();

		_animation.state.SetAnimation(0, idleAM.name, true);

		_animation.timeScale = idleAM.speed;

	}
	void OnDisable(){
		find = true;
		die = false;
		GameController.instance.RemovePoolObject(gameObject);
		Destroy (gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.position.x <= MainCamera.position.x - 15) {
			gameObject.SetActive (false);
		}
		if (find && !die) {
			FindTarget();
		}

	}
	public void FindTarget(){
		Debug.DrawRay (transform.position+Vector3.up*1,Vector3.left*findrange,Color.red);
		Debug.DrawRay (transform.position+Vector3.up*3,Vector3.left*findrange,Color.red);
		// The rays start 1 and 3 units above the pivot and reach findrange to the left; a hit from
		// either one triggers Attack.
		if(Physics2D.Raycast(transform.position+Vector3.up*1,Vector3.left*3,findrange,256) || Physics2D.Raycast(transform.position+Vector3.up*3,Vector3.left*3,findrange,256)){
			Attack();
		}
	}
	public void Attack(){
		find = false;
		SoundManager.instance.enemy6Attack.PlayClip ();
		_animation.state.SetAnimation(0, attackAM.name, false);
		_animation.timeScale = attackAM.speed;
		_animation.loop = false;
	
	}
	public void Attack2(){
		transform.GetChild (0).GetChild (0).GetComponent<CircleCollider2D> ().isTrigger = true;
	}
	public void Die(){
		die = true;
		// The death animation plays on track 1, above the idle or attack animation on track 0, and
		// the object is destroyed one second later.
		_animation.state.SetAnimation(1, dieAM.name, false);
		_animation.timeScale = dieAM.speed;
		Destroy (gameObject, 1);
	}
	public void EndAttack(){
		
		_animation.state.SetAnimation(0, dieAM.name, false);
		
		_animation.timeScale = idleAM.speed;
		
		_animation.loop = true;
	}
}
