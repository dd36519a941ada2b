/*
 * Runs an enemy that trails the bear with the same easing, depth swing and bob as the floating
 * cube. Each physics step it calls ammodown on the bear while within 6 units. Layer-10 colliders
 * reduce its health, held in the static Dethkubehp, and Die spawns gunupgrade 3 units up and
 * destroys the enemy.
 */
using UnityEngine;

public class Dethkube : MonoBehaviour
{
    public static float Dethkubehp;
    private RudeBear rb;
    public AudioClip DethkubesTheme;
    private Quaternion target;
    private Vector3 effectiveposition;
    public GameObject gunupgrade;
    bool dead;
    void Start()
    {
        effectiveposition = transform.position;
        rb = RudeBear.Bear;
    }

    /// <summary>
    /// Damage comes from the Megablast on the colliding layer-10 object, and OnCollisionStay2D
    /// subtracts it again on each step of continued contact.
    /// </summary>
    void OnCollisionEnter2D(Collision2D Hit)
    {
        print("Heaaalth " + Dethkubehp);
        if (Hit.collider.gameObject.layer == 10)
        {
            Dethkubehp -= Hit.collider.GetComponent<Megablast>().damage;
            if (Dethkubehp <= 0)
            {
                Die();
            }
        }
    }

    void Die()
    {
        // dead blocks a second drop from hits landing before the deferred destroy.
        if (dead) return;
        dead = true;
        Instantiate(gunupgrade, transform.position + new Vector3(0,3,0), Quaternion.identity);
        Destroy(gameObject);
    }

    void OnCollisionStay2D(Collision2D Hit)
    {
        if (Hit.collider.gameObject.layer == 10)
        {
            Dethkubehp -= Hit.collider.GetComponent<Megablast>().damage;
            if (Dethkubehp <= 0)
            {
                Die();
            }
        }
    }

    void FixedUpdate()
    {
        target = Quaternion.LookRotation(transform.position - rb.transform.position);
        transform.rotation = Quaternion.RotateTowards(transform.rotation, target, 1.0f);
        float dist = 2;
        effectiveposition += ((rb.transform.position + new Vector3(0, 1.5f + 1 * dist, 0.1f) - effectiveposition) * 0.015f);
        effectiveposition = new Vector3(effectiveposition.x, effectiveposition.y, 8 * Mathf.Cos(Time.time * 1));

        transform.position = effectiveposition + 0.6f * new Vector3(0, Mathf.Sin(Time.time * 2.2f), 0);

        // Vector2.Distance drops z, so the ±8 depth swing does not affect the range check.
        if (Vector2.Distance(transform.position, rb.transform.position) < 6)
        {
            rb.ammodown();
        }
    }
}
