/*
 * Follows the bear. Once the offset exceeds 0.4 horizontally or 0.15 vertically, it moves 5% of
 * the offset times mod per fixed step, and it stops after more than 20 straight steps with both
 * parts under 0.05. Zoom eases toward a fixed size.
 */
using UnityEngine;

public class Camerapan : MonoBehaviour {
	
	GameObject RudeBear;
	private bool pan;
	private float timer;
	public float mod;
	public bool fairycutscene;
	private float desiredsize;
	
	public bool dethshake;
	
	// Use this for initialization
	void Start () {
		pan = false;
		mod = 1;
		fairycutscene = false;
		desiredsize = 20;
		RudeBear = (FindObjectOfType(typeof(RudeBear)) as RudeBear).gameObject;
	}
	
	void FixedUpdate () {
		
		if(dethshake) {
			transform.rotation = Quaternion.Euler(0f,0f,Mathf.Cos(Time.time*10));
		}
		
		
		Vector3 diff = (RudeBear.transform.position-transform.position)*0.05f*mod;
		
		Camera.main.orthographicSize += (11.50496796f - Camera.main.orthographicSize)*0.1f;
		

		
		if(Mathf.Abs(diff.x) > 0.4f || Mathf.Abs(diff.y) > 0.15f) {
			pan = true;
		}
		
		if(pan) {
			transform.position += new Vector3(diff.x,diff.y,0);
			if(Mathf.Abs(diff.x) < 0.05f && Mathf.Abs(diff.y) < 0.05f) {
				timer ++;
				if(timer > 20) {
					pan = false;
				}
			}
			else {
				timer = 0;
			}
		}
	}
}
