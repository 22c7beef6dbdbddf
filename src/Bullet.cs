/*
 * Moves a projectile in a straight line toward a point two units to the right of the player, taken
 * once when it is enabled, while spinning it at a random rate. Hitting the player deals damage,
 * hides the projectile and spawns a gas effect; hitting a player attack passes it to
 * GameController.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

    Vector3 target;
    Vector3 direction;
    public float speed = 5f;
    public int dame = 10;
    public GameObject effGas;
    float randrotate;

    void OnEnable()
    {
        target = Player.instance.transform.position + Vector3.right * 2;
        // The direction is fixed at enable, so the bullet does not track later player movement.
        direction = target - this.transform.position;
        direction = direction.normalized;

        // The spin rate is between 180 and 360 degrees per second, set per activation.
        randrotate = Random.Range(180f, 360f);
    }

    void Update()
    {
        this.transform.position = Vector3.MoveTowards(this.transform.position, this.transform.position + direction, Time.deltaTime * speed);
        this.transform.Rotate(Vector3.forward * randrotate * Time.deltaTime);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.GetComponent<Player>() != null)
        {
            coll.GetComponent<Player>().TakeDame(dame);
            this.gameObject.SetActive(false);
            Instantiate(effGas, this.transform.position, Quaternion.identity);
        }
        else if (coll.tag == "PlayerAttack")
        {
            GameController.instance.DestroyObject(this.gameObject, 1, 1);
        }
    }
}
