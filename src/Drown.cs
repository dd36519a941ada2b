/*
 * Fades this object's AudioSource in while colliders stay in its trigger and out after one leaves,
 * stopping playback once the volume falls under 0.01.
 */
using UnityEngine;

public class Drown : MonoBehaviour
{
    float volume;
    bool fairgame;
    void Start()
    {
        volume = 0;
        fairgame = true;
    }

    void OnTriggerStay2D(Collider2D Hit)
    {
        if (!GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Play();
        }
        fairgame = false;
        volume += (0.4f - volume) * 0.1f;
    }

    void OnTriggerExit2D(Collider2D Hit)
    {
        fairgame = true;
    }
    void FixedUpdate()
    {
        
        GetComponent<AudioSource>().volume = volume;
        if (fairgame)
        {
            // Each step keeps 90% of the volume, so starting from 0.4 it takes 36 steps to drop
            // below 0.01.
            volume += (0 - volume) * 0.1f; 
            if (volume < 0.01f)
            {
                GetComponent<AudioSource>().Stop();
            }
        }
    }
}
