/*
 * Acts as an attack hitbox for both sides, with the object's tag choosing the side. A
 * "PlayerAttack" hitbox destroys enemies and items through GameController and counts consecutive
 * hits in combo. When 0.3 s pass without a counting hit, or the hitbox is destroyed, a combo of
 * two or more is reported to GameController.Combo and the counter resets. An "EnemyAttack" hitbox
 * deals dame to a Player it touches.
 */
using UnityEngine;

public class ColliderAttack : MonoBehaviour
{
    public int dame;
    public int combo = 0;
    float time=0;
    void Update()
    {
        time += Time.deltaTime;
        // time is zeroed only by counting hits, so after 0.3 s this branch runs every frame and
        // keeps resetting an already empty combo.
        if (time >= 0.3f)
        {
            if (this.combo >= 2)
                GameController.instance.Combo(this.combo, transform.position);
            this.combo = 0;
        }
    }
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (this.gameObject.tag == "PlayerAttack")
        {
            if (coll.tag == "Enemy")
            {
                if (this.gameObject.name == "firerange")
                {
                    // The second argument is a code chosen by attacker name, and combo + 1 numbers
                    // this hit within the chain. The fire range is the only named attacker that
                    // grows the combo.
                    GameController.instance.DestroyObject(coll.gameObject, 5, combo + 1);
                    combo++;
                    time = 0;
                }
                else if (this.gameObject.name == "motor")
                {
                    GameController.instance.DestroyObject(coll.gameObject, 5, combo + 1);
                }
                else if (this.gameObject.name == "plane")
                    GameController.instance.DestroyObject(coll.gameObject, 4, combo + 1);
                else if (this.gameObject.name == "tank")
                    GameController.instance.DestroyObject(coll.gameObject, 4, combo + 1);
                else if (this.gameObject.name.Contains("moto"))
                    GameController.instance.DestroyObject(coll.gameObject, 5, combo + 1);
                else
                { 
                   
                    // Other player attacks choose the code from the enemy's height relative to the
                    // player. At least 1 above gives 0, at or below 0.5 under gives 2, and
                    // anything else gives 1. For example, player y 0 and enemy y 1.2 gives 0.
                    int n = 1;
                    if (coll.transform.position.y >= Player.instance.transform.position.y + 1)
                    {
                        n = 0;
                    }
                    else if (coll.transform.position.y <= Player.instance.transform.position.y - 0.5f)
                    {
                        n = 2;
                    }
                    GameController.instance.DestroyObject(coll.gameObject, n, combo + 1);
                    // Objects named "Gas" are destroyed without growing the combo.
                    if (coll.name != "Gas")
                    {
                        combo++;
                    }
                    time = 0;
                }
                
            }

            else if (coll.tag == "Item")
            {

                if (!coll.name.Contains("coin"))
                {
                    GameController.instance.DestroyObject(coll.gameObject, 1, 1);

                }
                else 
                {
                    // Coins are collected only by the "tank" hitbox; other player attacks leave
                    // them in place.
                    if (this.gameObject.name == "tank")
                        Player.instance.CollectCoin(coll.gameObject);

                }


            }
        }
        else if (this.gameObject.tag == "EnemyAttack")
            if (coll.tag == "Player")
            {
                coll.GetComponent<Player>().TakeDame(dame);

            }
    }
    void OnDestroy()
    {
        if (this.combo >= 2)
            GameController.instance.Combo(this.combo, transform.position);
    }
}
