/*
 * Animates a sprite loop, stepping one frame every 4th physics step in a direction picked at
 * random on Start and wrapping at both ends.
 */
using System;
using UnityEngine;

public class Door : MonoBehaviour
{
    public Sprite[] frames;
    int frame;
    int counter;
    int direction;
    void Start()
    {
        frame = 0;
        counter = 0;
        // Random.Range with ints excludes the upper bound, so this returns 0 or 1 and each
        // direction has even odds.
        if (UnityEngine.Random.Range(0,2) == 1)
        {
            direction = -1;
        }
        else
        {
            direction = 1;
        }

    }
    void FixedUpdate()
    {
        counter++;
        if (counter > 3)
        {
            counter = 0;
            frame += direction;
            if (frame >= frames.Length)
            {
                frame = 0;
            }
            else if (frame < 0)
            {
                // For example, with 3 frames running backward, frame 0 becomes -1 and wraps to 2.
                frame = frames.Length - 1;
            }
            GetComponent<SpriteRenderer>().sprite = frames[frame];
        }
    }
}
