/*
 * Moves a rocket enemy through its phases each frame relative to GameController's speed. It uses
 * child 0 as the aiming marker and spawns the rocket prefab when phase 1 ends. OnEnable hides the
 * marker and OnDisable returns phase to 0, so a reused object starts over.
 */
using UnityEngine;
using Spine;
/// <summary>
/// Rocket enemy: flies in (phase 0), aims at the player for 2 s with a marker (1), fires, then
/// leaves (2).
/// </summary>
public class Enemy3 : MonoBehaviour
{
    public float speed = 2;
    public GameObject rocket;
    int phase;
    float starTime;
    void OnEnable()
    {
        transform.GetChild(0).gameObject.SetActive(false);
    }
    void OnDisable()
    {
        phase = 0;
    }
    void Update()
    {
        // The sound starts once the enemy is within 10 units right of the camera, and it is not
        // retriggered while still playing.
        if (transform.position.x <= MainCamera.position.x + 10 && !SoundManager.instance.enemy5.isPlaying)
        {
            SoundManager.instance.enemy5.PlayClip();
        }
        if (transform.position.x <= MainCamera.position.x - 15)
        {
            gameObject.SetActive(false);
        }
        if (phase == 0)
        {
            // Approach speed is speed minus the world speed. With speed 2 and world speed 1, it
            // moves left at 1 unit per second.
            transform.Translate(Vector3.left * Time.deltaTime * (speed - GameController.instance.speed));
            if (transform.position.x <= MainCamera.position.x + 6)
            {
                phase = 1;
                transform.GetChild(0).gameObject.SetActive(true);
                starTime = Time.time;
            }
        }
        else if (phase == 1)
        {
            // The marker tracks a point 1.5 up and 0.5 right of the player.
            transform.GetChild(0).transform.position = Player.instance.transform.position + Vector3.up * 1.5f + Vector3.right * 0.5f;
            transform.Translate(Vector3.right * Time.deltaTime * GameController.instance.speed);
            if (Time.time - starTime >= 2)
            {
                    phase = 2;
                    Vector3 direction = (Player.instance.transform.position - transform.position);
                    // LookRotation with forward as the view axis turns the rocket's up axis toward
                    // the player.
                    Quaternion rot = Quaternion.LookRotation(Vector3.forward, direction);
                    SoundManager.instance.enemy5Attack.PlayClip();
                    Instantiate(rocket, transform.position, rot);
                    transform.GetChild(0).gameObject.SetActive(false);
                
            }
        }
        else if(phase==2)
        {
            transform.Translate(Vector3.right * Time.deltaTime * (speed + GameController.instance.speed));
            if(transform.position.x>=MainCamera.position.x+10)
            {
                gameObject.SetActive(false);
            }
        }

    }
}
