/*
 * Runs a fairy enemy that uses Rigidbody2D forces to push away from the bear when closer than 3
 * units and pull toward it otherwise. Layer-10 colliders reduce its health in the static fairyhp,
 * and Die spawns gunupgrade 3 units up and destroys the enemy.
 */
using UnityEngine;

public class FairyOpponent : MonoBehaviour {
    public static float fairyhp;
    Vector3 effectiveposition;
    public GameObject gunupgrade;
    bool dead;
	void Start () {
	effectiveposition = transform.position;
	}

    void Die()
    {
        // dead blocks a second drop from hits landing before the deferred destroy.
        if (dead) return;
        dead = true;
        Instantiate(gunupgrade, transform.position + new Vector3(0, 3, 0), Quaternion.identity);
        Destroy(gameObject);
    }
	void FixedUpdate () {
       if (Vector2.Distance(RudeBear.Bear.transform.position, transform.position)<3)
        {
            // Pushes away from the player, harder the further off it is.
            rigidbody2D.AddForce(100*(transform.position - RudeBear.Bear.transform.position));
        }
        else
        {
            // The pull has a constant magnitude of 1000, while the push inside 3 units stays near
            // 300 or less; for example, it is 200 at 2 units.
            rigidbody2D.AddForce(1000 * (RudeBear.Bear.transform.position - transform.position).normalized);
        }
	}
    void OnCollisionEnter2D(Collision2D Hit)
    {
        print("collision "+ fairyhp);
        if (Hit.collider.gameObject.layer == 10)
        {
            fairyhp -= Hit.collider.GetComponent<Megablast>().damage;
            if (fairyhp <= 0)
            {
                Die();
            }
        }
    }

    void OnCollisionStay2D(Collision2D Hit)
    {
        if (Hit.collider.gameObject.layer == 10)
        {
            fairyhp -= Hit.collider.GetComponent<Megablast>().damage;
            if (fairyhp <= 0)
            {
                Die();
            }
        }
    }

}
