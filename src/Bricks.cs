/*
 * Tiles the texture to the rounded world scale, or a quarter of it when the flag is set. It can
 * also pulse alpha with 100*cos(time), clamped at zero.
 */
using UnityEngine;

public class Bricks : MonoBehaviour
{
	
	public bool DethFade;
	public bool duuuhuhuhuh;

	// Use this for initialization
	void Start ()
	{
		float xsize = transform.lossyScale.x;
		float ysize = transform.lossyScale.y;
		if(duuuhuhuhuh) {
			renderer.material.mainTextureScale = new Vector2(Mathf.Round(xsize/4),Mathf.Round(ysize/4));
		}
		else {
			renderer.material.mainTextureScale = new Vector2(Mathf.Round(xsize),Mathf.Round(ysize));
		}
	}
	
	void FixedUpdate ()
	{
		if(DethFade) {
			
			renderer.material.color = new Color32(255,255,255,(byte)Mathf.Max(0,100*Mathf.Cos(Time.time)));
		}
		
	}
}
