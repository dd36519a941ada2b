/*
 * Keeps an object floating above the bear (RudeBear.Bear) and trailing it: each physics step it
 * closes 1.5% of the gap to a point 3.5 units above the bear, swings its depth between -8 and 8,
 * and bobs vertically.
 */
using UnityEngine;

public class Cubespin : MonoBehaviour
{
    private GameObject rb;
    public AudioClip DethkubesTheme;
    private Quaternion target;
    private Vector3 effectiveposition;
    void Start()
    {
        effectiveposition = transform.position;
        rb = RudeBear.Bear.gameObject;
    }

    void FixedUpdate()
    {
        // It turns at most 1 degree per step toward facing along the line from the bear to this
        // object.
        target = Quaternion.LookRotation(transform.position - RudeBear.Bear.transform.position);
        transform.rotation = Quaternion.RotateTowards(transform.rotation, target, 1.0f);
        float dist = 2;
        effectiveposition += ((rb.transform.position + new Vector3(0, 1.5f + 1 * dist, 0.1f) - effectiveposition) * 0.015f);
        effectiveposition = new Vector3(effectiveposition.x, effectiveposition.y, 8 * Mathf.Cos(Time.time * 1));

        transform.position = effectiveposition + 0.6f * new Vector3(0, Mathf.Sin(Time.time * 2.2f), 0);
    }
}
