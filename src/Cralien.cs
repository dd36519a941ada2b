/*
 * Runs a floating boss that bobs vertically, summons eye and skull objects on a repeating timed
 * coroutine, and loses health when layer-10 objects collide with it until it drops gunupgrade and
 * destroys itself. Health lives in the static Crahp, which every instance shares and which Start
 * does not set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Cralien : MonoBehaviour
{
    public static float Crahp;
    private Vector3 originalpos;
    private float starttime;
    public Sprite summon;
    public Sprite floating;
    public GameObject eye;
    public GameObject skull;
    public GameObject swarn;
    public static List<GameObject> spawns;
    public GameObject gunupgrade;
    bool dead;



    void Start()
    {
        originalpos = transform.position;
        starttime = Time.time;
        // StartCoroutine runs summonall only up to its first two-second wait, so spawns is
        // assigned on the next line before the first Add runs.
        StartCoroutine(summonall());
        spawns = new List<GameObject>();
    }

    /// <summary>
    /// One cycle: after 2 s it shows the summon sprite and spawns five eyes, 2 s later it shows
    /// floating, 8 s after that it spawns four skulls at the first four eye points, and 30 s later
    /// it starts a fresh copy of itself, so waves repeat every 42 s.
    /// </summary>
    IEnumerator summonall()
    {
        yield return new WaitForSeconds(2);
        GetComponent<SpriteRenderer>().sprite = summon;
        spawns.Add(Instantiate(eye, new Vector3(-105.5128f, 25.28905f, 0), Quaternion.identity) as GameObject);
        spawns.Add(Instantiate(eye, new Vector3(-91.80007f, 44.58848f, 0), Quaternion.identity) as GameObject);
        spawns.Add(Instantiate(eye, new Vector3(-81.89641f, 48.6515f, 0), Quaternion.identity) as GameObject);
        spawns.Add(Instantiate(eye, new Vector3(-60.05758f, 43.82664f, 0), Quaternion.identity) as GameObject);
        spawns.Add(Instantiate(eye, new Vector3(-47.61452f, 44.58846f, 0), Quaternion.identity) as GameObject);
        yield return new WaitForSeconds(2);
        GetComponent<SpriteRenderer>().sprite = floating;
        yield return new WaitForSeconds(8);
        spawns.Add(Instantiate(skull, new Vector3(-105.5128f, 25.28905f, 0), Quaternion.identity) as GameObject);
        spawns.Add(Instantiate(skull, new Vector3(-91.80007f, 44.58848f, 0), Quaternion.identity) as GameObject);
        spawns.Add(Instantiate(skull, new Vector3(-81.89641f, 48.6515f, 0), Quaternion.identity) as GameObject);
        spawns.Add(Instantiate(skull, new Vector3(-60.05758f, 43.82664f, 0), Quaternion.identity) as GameObject);
        yield return new WaitForSeconds(30);
        StartCoroutine(summonall());
    }

    void OnCollisionEnter2D(Collision2D Hit)
    {
        print("Heaaalth " + Crahp);
        if (Hit.collider.gameObject.layer == 10)
        {
            // Damage comes from the Megablast component on the colliding object, and
            // OnCollisionStay2D subtracts it again on every physics step of contact.
            Crahp -= Hit.collider.GetComponent<Megablast>().damage;
            if (Crahp <= 0)
            {
                Die();
            }
        }
    }

    void FixedUpdate()
    {
        // The target is one sine step above the current position, so each step moves the boss up
        // by 0.1·sin(3t); for example, about 0.52 s after Start the sine is 1 and it rises 0.1
        // units.
        Vector3 target = transform.position + new Vector3(0, Mathf.Sin(3 * (Time.time - starttime)), 0);
        transform.position += (target - transform.position) * 0.1f;
    }

    void Die()
    {
        // dead blocks a second drop from hits landing before the deferred destroy.
        if (dead) return;
        dead = true;
        // Halts summonall at once, so no wave fires before the deferred Destroy takes effect.
        StopAllCoroutines();
        Instantiate(gunupgrade, transform.position + new Vector3(0, 3, 0), Quaternion.identity);
        Destroy(gameObject);
    }

    void OnCollisionStay2D(Collision2D Hit)
    {
        print("Heaaalth " + Crahp);
        if (Hit.collider.gameObject.layer == 10)
        {
            Crahp -= Hit.collider.GetComponent<Megablast>().damage;
            if (Crahp <= 0)
            {
                Die();
            }
        }
    }
}
