/*
 * Flashes a pickup between two sprites every 11 physics steps. When id is negative it destroys the
 * pickup 15 seconds after Start; pickups with id 0 or above stay.
 */
using UnityEngine;

public class Drop : MonoBehaviour
{
    int counter;
    float starttime;
    public Sprite sprite1;
    public Sprite sprite2;
    public int id;
    void Start()
    {
        counter = 0;
        starttime = Time.time;
    }
    void FixedUpdate()
    {
        counter++;
        if (counter > 10)
        {
            counter = 0;
            // Any sprite other than sprite1, including whatever the renderer starts with, switches
            // to sprite1.
            if (GetComponent<SpriteRenderer>().sprite == sprite1)
            {
                GetComponent<SpriteRenderer>().sprite = sprite2;
            }
            else
            {
                GetComponent<SpriteRenderer>().sprite = sprite1;
            }
        }
        if (Time.time - starttime > 15 && id < 0)
        {
            Destroy(gameObject);
        }
    }
}
