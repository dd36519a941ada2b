/*
 * Destroys any object whose collider enters or leaves this object's trigger.
 */
using UnityEngine;

public class Despawn : MonoBehaviour
{
    void Start()
    {

    }

    void OnTriggerEnter2D(Collider2D Hit)
    {
        Destroy(Hit.gameObject);
    }
    void OnTriggerExit2D(Collider2D Hit)
    {
        Destroy(Hit.gameObject);
    }
    void FixedUpdate()
    {

    }
}
