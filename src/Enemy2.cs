/*
 * Ranged enemy whose first child is a shot that rides a skeleton bone until fired. When the player
 * comes within range, Attack plays the attack animation. 0.2 s later, Attack2 detaches the shot by
 * turning off BoneFollower and turning on its collider and Bullet. OnDisable reverses those
 * switches, hides the shot and cancels a pending Attack2, so a reused enemy starts with the shot
 * attached again.
 */
using UnityEngine;
using Spine;
public class Enemy2 : MonoBehaviour
{
    bool find = true, die = false;
    public GameObject bullet;
    public SpineAM idleAM,idleAM2, attackAM, dieAM;
    private SkeletonAnimation _animation;
    public float range = 5;

    void OnDisable()
    {
        find = true;
        die = false;
        GameObject shot = transform.GetChild(0).gameObject;
        shot.GetComponent<BoneFollower>().enabled = true;
        shot.GetComponent<BoxCollider2D>().enabled = false;
        shot.GetComponent<Bullet>().enabled = false;
        shot.SetActive(false);
        CancelInvoke("Attack2");

    }
    void Start()
    {
        _animation = GetComponent<SkeletonAnimation>();
        _animation.AnimationName = idleAM.name;
        _animation.timeScale = (idleAM.speed);
    }
    void OnEnable()
    {
        transform.GetChild(0).gameObject.SetActive(true);
    }
    void Update()
    {
        gameObject.SetActive(true);
        if (transform.position.x <= MainCamera.position.x - 15)
        {
            gameObject.SetActive(false);
        }
        if (find && !die)
            FindTarget();
    }
    void FindTarget()
    {
        _animation.AnimationName = idleAM.name;
        _animation.timeScale = (idleAM.speed);
        if (Vector2.Distance(Player.instance.transform.position, transform.position) <= range)
        {
            _animation.AnimationName = idleAM2.name;
            _animation.timeScale = (idleAM2.speed);
            Attack();
        }
    }
    void Attack()
    {
        // find is reset only in OnDisable, so one shot is fired per enable.
        find = false;
        _animation.state.SetAnimation(1, attackAM.name, false);
        _animation.timeScale = (attackAM.speed);
        Invoke("Attack2", 0.2f);
        SoundManager.instance.enemy2Attack.PlayClip();
    }
    void Attack2()
    {
        GameObject shot = transform.GetChild(0).gameObject;
        shot.GetComponent<BoneFollower>().enabled = false;
        shot.GetComponent<BoxCollider2D>().enabled = true;
        shot.GetComponent<Bullet>().enabled = true;
    }
    public void Die()
    {
        die = true;
        _animation.state.SetAnimation(1, dieAM.name, false);
        _animation.timeScale = (dieAM.speed);
        // Die removes the object after 1 s, while off-screen enemies are only deactivated.
        Destroy(gameObject, 1);
    }
}
