/*
 * Moves the object left by speed times GameController's speed, and jumps it right by claim.y minus
 * claim.x once its local x drops below claim.x.
 */
using UnityEngine;

public class Platform : MonoBehaviour {

    public Vector2 claim;
    public float speed;
	void Update () {
        if (transform.localPosition.x < claim.x)
        {
            transform.localPosition += Vector3.right * (claim.y - claim.x);
        }
        else
        {
            transform.Translate(Vector3.left * speed * GameController.instance.speed * Time.deltaTime);
        }
	}
}
