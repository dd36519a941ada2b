/*
 * Fades a trail sprite's alpha from 90 by 2 per fixed step and destroys it below 10.
 */
using UnityEngine;

public class BearTrail : MonoBehaviour
{
	
	private int colour;

	void Start ()
	{
		colour = 90;
	}
	
	void FixedUpdate ()
	{
		colour -= 2;
		if(colour < 10) {
			Object.Destroy(gameObject);
		}
		renderer.material.color = new Color32(255,255,255,(byte)colour);
	}
}
