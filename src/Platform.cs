/*
 * Bobs 20 units above and below its starting height, one cycle every 2π seconds.
 */
using UnityEngine;

public class Platform : MonoBehaviour {

private float basey;

	// Use this for initialization
	void Start () {
		basey = transform.position.y;
	}
	
	void FixedUpdate () {
	transform.position = new Vector3(transform.position.x, basey + 20f*Mathf.Sin(Time.time), transform.position.z);
	}
}
