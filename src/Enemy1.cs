/*
 * Melee enemy that idles until a raycast finds a target ahead, then plays its attack animation and
 * shows its attack hitbox briefly. On enabling during a hard level, it has a 1 in 6 chance to
 * become a red variant with 100 damage, a pulsing tint and slightly longer reach. OnDisable clears
 * find and die so a reused object can attack again.
 */
using UnityEngine;
using System.Collections;
using System;
using Spine;
public class Enemy1 : MonoBehaviour
{
    bool find = true, die = false;
    public SpineAM idleAM, attackAM, dieAM;
    public ColliderAttack collAttack;
    private SkeletonAnimation _animation;
    public int dame = 10;

    public float findrange = 2.0f;
    void OnDisable()
    {
        find = true;
        die = false;
    }

    void Start()
    {
        _animation = GetComponent<SkeletonAnimation>();
        _animation.state.SetAnimation(1, idleAM.name, false);
        _animation.timeScale = idleAM.speed;
    }
    private bool redEnemy = false;
    bool tutorial = false;
    void OnEnable()
    {
        // Random.Range(0, 6) yields 0 to 5, so 0 comes up one time in six.
        if (UnityEngine.Random.Range(0, 6) == 0 && GameController.hardLV)
        {
            redEnemy = true;
            transform.GetChild(0).GetComponent<ColliderAttack>().dame = 100;
            if (!PlayerPrefs.HasKey("tutorialRedEnemy"))
            {
                tutorial = true;
            }
        }
        else
        {
            redEnemy = false;
            transform.GetChild(0).GetComponent<ColliderAttack>().dame = 10;
        }
    }

    IEnumerator Tutorial()
    {
        
        yield return null;
    }
    void Update()
    {
        if (redEnemy)
        {
            // PingPong moves the green and blue channels between 0 and 0.6 over time, which leaves
            // red dominant.
            _animation.skeleton.G = Mathf.PingPong(Time.time, 0.6f);
            _animation.skeleton.B = Mathf.PingPong(Time.time, 0.6f);
            if (tutorial)
                if (Vector3.Distance(transform.position, Player.instance.transform.position) <= 10)
                {
                    tutorial = false;
                    StartCoroutine(Tutorial());
                }
        }
        else
        {
            _animation.skeleton.G = 1f;
            _animation.skeleton.B = 1f;
        }
        // Enemies more than 15 units left of the camera are deactivated rather than destroyed.
        if (transform.position.x <= MainCamera.position.x - 15)
        {
            gameObject.SetActive(false);
        }
        if (find && !die)
            FindTarget();
    }
    public void FindTarget()
    {
        // Casts leftward from 1.5 units above the enemy, against layer 8 only. With the default
        // findrange of 2, a red enemy reaches 2.25.
        RaycastHit2D hit = Physics2D.Raycast(transform.position + Vector3.up * 1.5f, Vector3.left, findrange + (redEnemy ? 0.25f : 0), 1 << 8);
        if (hit)
        {
            Attack();
        }
    }
    public void Attack()
    {
        // Clearing find stops further raycasts, so each enable attacks at most once.
        find = false;
        Invoke("EnableCollider", 0.2f);
        _animation.state.SetAnimation(1, attackAM.name, false);
        _animation.timeScale = attackAM.speed;

        if (gameObject.name.Contains("Enemy1"))
            SoundManager.instance.enemy1Attack.PlayClip();
        else
            SoundManager.instance.enemy3Attack.PlayClip();
    }
    void EnableCollider()
    {
        // The delayed call can arrive after the enemy was deactivated; this check keeps the hitbox
        // hidden then.
        if (gameObject.activeSelf)
        {
            collAttack.gameObject.SetActive(true);
            // The hitbox stays up for 0.1 s, starting 0.2 s into the attack.
            Invoke("DisableCollider", 0.1f);
        }
    }
    void DisableCollider()
    {
        collAttack.gameObject.SetActive(false);
        _animation.timeScale = idleAM.speed;
    }
    

 
}
