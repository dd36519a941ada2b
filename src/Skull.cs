/*
 * Drives a flying skull enemy. Plain skulls fly sideways with a sine bob, while cray skulls bob
 * briefly and then pull toward RudeBear.Bear, swapping sprites to face it. FixedUpdate keeps the
 * trail just behind the skull and turns it toward its motion. Layer-10 hits drain hp, and Die
 * removes the skull now and its parent 0.15 s later.
 */
using UnityEngine;

public class Skull : MonoBehaviour {
	
	public Vector3 vel;
	public bool blowup;
	public GameObject trail, hpbox;
	public Sprite right, left;
	float spawntime;
	public bool cray;
	float hp;
	bool dead;
	
	// Use this for initialization
	void Start () {
		hp = 3;
		spawntime = Time.time;
		if (!cray) {
			rigidbody2D.velocity = vel*28;
		} else {
			rigidbody2D.velocity = new Vector2(vel.x*Random.Range(5,10),vel.y*Random.Range(5,10))*6;
		}
	}
	
	void FixedUpdate () {
		trail.transform.position = transform.position + new Vector3(0,0,1);
		if (!cray) {
			rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x,.6f*Mathf.Sin(Time.time*10));
		} else {
			Vector2 tobear = (RudeBear.Bear.transform.position - transform.position);
			if (tobear.x>0)
				GetComponent<SpriteRenderer>().sprite = right;
			else 
				GetComponent<SpriteRenderer>().sprite = left;
				
			// Cray skulls bob for their first 0.8 s, then steer by force toward the bear.
			if (Time.time - spawntime<.8f)
			rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x,.6f*Mathf.Sin(Time.time*10));
			else
			
				rigidbody2D.AddForce(tobear*4);
		}
		
		Quaternion ang = Quaternion.EulerAngles(0f,0f,Mathf.Atan2(rigidbody2D.velocity.y,rigidbody2D.velocity.x));
		transform.rotation = Quaternion.Slerp(transform.rotation, ang, 0.3f);
	}
	
	
	void Die () {
		// dead blocks a second drop chance from hits landing before the deferred destroy.
		if (dead) return;
		dead = true;
		// Integer Random.Range excludes the upper bound, so this gives 1 to 9: a one-in-nine drop.
		if (Random.Range(1,10)==1)
		Instantiate(hpbox,transform.position,Quaternion.identity);
		Destroy(gameObject);
		Destroy(transform.parent.gameObject,.15f);
	}
	void OnCollisionEnter2D (Collision2D Hit) {
		
		if (Hit.collider.gameObject.layer == 10) {
		hp-=Hit.collider.GetComponent<Megablast>().damage;
		if (hp<=0) {
			Die();
		}
		}
		
		
		
		
		if (blowup) {
			print (Hit.collider.name);
				Destroy(gameObject);
				Destroy(transform.parent.gameObject,.15f);
		}
	}
}
