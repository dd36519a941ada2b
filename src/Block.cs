using UnityEngine;

public class Block : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
		// Velocity is set once; later motion depends on the physics body alone.
		rigidbody2D.velocity = new Vector2(-10,0);
	}
	
	void FixedUpdate () {
	}
}
