/*
 * Flies a rocket along an animation curve from its start toward a point `range` units to the right
 * in parent space, and explodes after half a second. Touching any trigger explodes it sooner. An
 * enemy it hits is destroyed and raises the combo count on child 2's ColliderAttack, and a
 * non-coin item it hits is destroyed.
 */
using UnityEngine;

public class ShotGun3 : MonoBehaviour {
	public AnimationCurve curve;
	Vector3 _pos;
	Vector3 _tar;
	float time;
	bool isfire=false;
	float range=8;
	// Use this for initialization
	void Start () {
		range=12;
		range=Player.gun3.GetValueRange();
		_pos=transform.localPosition;
		_tar=transform.localPosition+ Vector3.right * range;

	}
	
	// Update is called once per frame
	void Update () {
		if( isfire)
			return;



		time+=Time.deltaTime;
		// The curve value c blends start and target: c=0 stays at _pos and c=1 reaches _tar, so
		// with range 12 and c=0.5 the rocket sits 6 units right.
		transform.localPosition=curve.Evaluate(time)*_tar+(1-curve.Evaluate(time))*_pos;
		if(time>=0.5f)
		{
			Explosion();
		}

	}

	void Explosion()
	{
		isfire=true;
		GetComponent<ShotGun3>().enabled=false;
		GetComponent<BoxCollider2D>().enabled=false;
		GetComponent<SpriteRenderer>().enabled=false;
		transform.GetChild(0).gameObject.SetActive(false);
		transform.GetChild(1).gameObject.SetActive(false);
		transform.GetChild(2).gameObject.SetActive(true);
		SoundManager.instance.rocket3Explosion.PlayClip();
		Destroy( gameObject,0.4f);
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if(isfire)
			return;
		
		if(coll.tag=="Enemy")
		{

			GameController.instance.DestroyObject(coll.gameObject,3,1);
			transform.GetChild(2).GetComponent<ColliderAttack>().combo++;
		}
		else if(coll.tag=="Item")
		{
			if(!coll.name.Contains("coin"))
			GameController.instance.DestroyObject(coll.gameObject,1,1);
		}

		Explosion ();
	}
}
