/*
 * Chases RudeBear.Bear but keeps about 3 units off and faces it. It loses health when a layer 10
 * Megablast hits it, both on first contact and on every step the contact lasts.
 */
using UnityEngine;

public class Fleance : MonoBehaviour {

public GameObject ammobox;

	// Use this for initialization
	void Start () {
		hp = 5f;
	}

private float hp;
bool dead;

void Die(){
	// dead blocks a second drop chance from hits landing before the deferred destroy.
	if (dead) return;
	dead = true;
	// Integer Random.Range excludes 6, so this rolls 1 to 5: an ammo box drops one time in five.
	if(Random.Range(1,6) == 1){
	Instantiate( ammobox,transform.position, Quaternion.identity );
	}
	Destroy(gameObject);
}

void OnCollisionEnter2D(Collision2D Hit){
	if(Hit.collider.gameObject.layer == 10){
		hp -= Hit.collider.GetComponent<Megablast>().damage;
		if(hp <= 0f){ Die(); }
		
	}
	
	}
	
void OnCollisionStay2D(Collision2D Hit){
	if(Hit.collider.gameObject.layer == 10){
		hp -= Hit.collider.GetComponent<Megablast>().damage;
		if(hp <= 0f){ Die(); }
		
	}
	
	}
	
	void FixedUpdate() {
	
	
    if(Vector2.Distance(RudeBear.Bear.transform.position, transform.position) < 3f ){
// Inside 3 units the push away scales with distance (0.2 at 2 units), so it stays weaker than the
// outer pull of 10.
rigidbody2D.AddForce(0.1f*(transform.position-RudeBear.Bear.transform.position));
    }else{
	rigidbody2D.AddForce(10f*(RudeBear.Bear.transform.position-transform.position).normalized);
	}
	

		transform.rotation = Quaternion.EulerAngles(0, 0, Mathf.Atan2(RudeBear.Bear.transform.position.y - transform.position.y, RudeBear.Bear.transform.position.x - transform.position.x));
 	}
}
