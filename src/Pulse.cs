/*
 * Alpha follows 255·cos²(3t), fading white from opaque to clear and back every π/3 seconds.
 */
using UnityEngine;

public class Pulse : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
	
	float alpha = 255f*Mathf.Pow(Mathf.Cos(Time.time*3f),2f);
	renderer.material.color = new Color32(255,255,255,(byte)(alpha));
	}
}
