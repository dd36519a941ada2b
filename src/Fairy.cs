/*
 * Drives the fairy companion: it trails the bear on the side opposite rightface, animates from the
 * frame set in chosen, and draws a beam from Hotspot's LineRenderer toward the bear. The beam acts
 * as a tractor beam, pulling corpses and the bear toward the fairy for 0.6 s after the bear strays
 * beyond 27 units. Otherwise, while killingtime is set, it acts as a death ray that shrinks and
 * eventually destroys the first corpse in its path. Cutscene takes over movement, and the static
 * fairy holds the last instance started.
 */
using System;
using UnityEngine;
using System.Collections;

public class Fairy : MonoBehaviour
{
    RudeBear rb;
    public Vector3 effectiveposition;
    public GameObject Hotspot;
    public Sprite[] normal;
    public Sprite[] alert;
    public Sprite[] angry;
    public Sprite[] glitch;
    public Sprite[] slide;
    public Sprite[] load;
    public Sprite[] sad;
    public Sprite[] question;
    public Sprite[] dead;
    public Sprite[] chosen;
    public bool flyhigh;
    int count;
    int counter;
    bool right;
    public bool start;
    bool allowedtoburn;
    public static Fairy fairy;
    bool playsound;
    bool killingtime;
    public Material tractorbeam;
    /// <summary>
    /// Blocks further collision sounds for 0.2 s after one plays.
    /// </summary>
    IEnumerator notforasec()
    {
        if (!playsound)
        {
            playsound = true;
            
        }
        yield return new WaitForSeconds(0.2f);
        playsound = false;
    }
    void OnCollisionEnter2D(Collision2D Hit)
    {
        if (flyhigh && !playsound)
        {
            // The random pitch between 0.9 and 1.1 varies repeated bumps, and sounds play only
            // while flyhigh is set.
            GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.9f, 1.1f);
            GetComponent<AudioSource>().Play();
            StartCoroutine(notforasec());
        }
    }

    void Start()
    {
        distance = 27; 
        playsound = false;
        chosen = normal;
        start = false;
        effectiveposition = transform.position;
        cutscening = false;
        fairy = this;
        right = true;
        counter = 0;
        count = 0;
        rb = FindObjectOfType(typeof(RudeBear)) as RudeBear;
        allowedtoburn = true;
        killingtime = true;
    }
    bool cutscening;
    int cutscenenumber;
    public void Cutscene(int cutscene)
    {
        cutscening = true;
        cutscenenumber = cutscene;
    }
    float deathraytime;
    float distance;
    public Material deathray;
    /// <summary>
    /// Returns true, and draws the tractor beam, while under 0.6 s has passed since the bear was
    /// last beyond distance. At 30 units off the timer keeps resetting; after the bear comes back
    /// within 27 the beam lasts 0.6 s more.
    /// </summary>
    bool TractorBeam()
    {
        if (Vector2.Distance(rb.transform.position, transform.position) > distance)
        {
            deathraytime = Time.time;
        }
        if (Time.time - deathraytime < 0.6f)
        {
            Hotspot.GetComponent<LineRenderer>().material = tractorbeam;
            Hotspot.GetComponent<LineRenderer>().SetPosition(0, Hotspot.transform.position);
            // The cast runs from Hotspot toward the bear and reaches no further than the bear, so
            // the line ends at the first collider in between that the layer mask admits.
            RaycastHit2D hit = Physics2D.Raycast(Hotspot.transform.position, rb.transform.position - Hotspot.transform.position, Vector2.Distance(Hotspot.transform.position, rb.transform.position), -513);
            Hotspot.GetComponent<LineRenderer>().SetPosition(1, hit.point);


            if (hit.collider != null)
            {
                if (hit.collider != null)
                {
                    if (hit.collider.gameObject != null)
                    {
                        if (hit.collider.tag == "Corpse")
                        {
                            Rigidbody2D hitrb = hit.collider.rigidbody2D;
                            // Adds velocity of 10 units/s toward the fairy to the corpse on each
                            // physics step. The bear gets 6, and the line is then drawn to the
                            // bear itself.
                            hitrb.velocity += -new Vector2((hit.collider.transform.position.x - transform.position.x), (hit.collider.transform.position.y - transform.position.y)).normalized * 10;
                        }
                        else if (hit.collider.gameObject == rb.gameObject)
                        {
                            Rigidbody2D hitrb = hit.collider.rigidbody2D;
                            hitrb.velocity += -new Vector2((hit.collider.transform.position.x - transform.position.x), (hit.collider.transform.position.y - transform.position.y)).normalized * 6;
                            Hotspot.GetComponent<LineRenderer>().SetPosition(1, rb.transform.position);
                        }
                    }
                }
            }

            Hotspot.GetComponent<LineRenderer>().enabled = true;
            return true;
        }
        else
        {
            Hotspot.GetComponent<LineRenderer>().enabled = false;
        }
        return false;
    }
    void FixedUpdate()
    {
        if (killingtime)
        {
            // The death ray runs only when the tractor beam is idle, so the two never draw in the
            // same step.
            if (!TractorBeam())
            {
                {


                    Hotspot.GetComponent<LineRenderer>().material = deathray;
                    Hotspot.GetComponent<LineRenderer>().SetPosition(0, Hotspot.transform.position);
                    RaycastHit2D hit = Physics2D.Raycast(Hotspot.transform.position, rb.transform.position - Hotspot.transform.position, Vector2.Distance(Hotspot.transform.position, rb.transform.position), -513);
                    Hotspot.GetComponent<LineRenderer>().SetPosition(1, hit.point);

                    if (hit.collider != null)
                    {

                        if (hit.collider != null)
                        {
                            if (hit.collider.gameObject != null)
                            {
                                if (hit.collider.tag == "Corpse")
                                {
                                    // Shrinks the hit corpse by 10% per step and its mass by 0.9³
                                    // = 0.729, in step with its volume. A corpse at scale 2
                                    // becomes 1.8, 1.62, 1.458, then 1.312, and is destroyed on
                                    // the fourth step.
                                    float scalingfactor = 0.9f; //bigger scaling factor is less consumption
                                    hit.collider.transform.localScale *= scalingfactor;
                                    hit.collider.rigidbody2D.mass *= Mathf.Pow(scalingfactor,3);
                                    if (hit.collider.transform.lossyScale.x <= 1.4f)
                                    {
                                        Destroy(hit.collider.gameObject);
                                    }
                                }
                                else if (hit.collider.gameObject == rb.gameObject)
                                {
                                    Hotspot.GetComponent<LineRenderer>().SetPosition(1, rb.transform.position);
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {
            TractorBeam();
        }
        counter++;
        if (counter > 4)
        {
            counter = 0;
            count++;
            // Frames advance every 5 physics steps, wrapping by the length of normal.
            if (count == normal.Length)
            {
                count = 0;
            }
            bool right = true;
            if (!cutscening)
            {
                right = rb.rightface;
            }
            if(start)
            {

                if (RudeBear.Bear.transform.position.x < transform.position.x)
                {
                    right = false;
                }
                else
                {
                    right = true;
                }
            }
            GetComponent<SpriteRenderer>().sprite = chosen[count];
        }
        // Following closes 10% of the gap per step toward a point 2 units to the side opposite
        // rightface and 1.5 up; flyhigh moves it to 3 units aside and 4.5 up. While start is set
        // without a cutscene, this method leaves the position alone.
        if (!cutscening && !start)
        {
            float flyingoffset = 0;
            if (flyhigh)
            {
                flyingoffset = 1;
            }
            if (rb.rightface)
            {
                effectiveposition += ((rb.transform.position + new Vector3(-2 - flyingoffset, 1.5f + 3 * flyingoffset, 0.1f) - effectiveposition) * 0.1f);
            }
            else
            {
                effectiveposition += ((rb.transform.position + new Vector3(2 + flyingoffset, 1.5f + 3 * flyingoffset, 0.1f) - effectiveposition) * 0.1f);
            }
            transform.position = effectiveposition + 0.6f * new Vector3(0, Mathf.Sin(Time.time * 2.2f), 0);
        }
        else if (cutscening)
        {
            if (cutscenenumber == 1)
            {
                // Cutscene 1 eases 2% per step toward a fixed point; other cutscene numbers only
                // bob around the current position.
                effectiveposition += ((new Vector3(194.3335f, 265.3533f, 0) - effectiveposition) * 0.02f);
            }
            transform.position = effectiveposition + 0.6f * new Vector3(0, Mathf.Sin(Time.time * 2.2f), 0);
        }
    }
}
