/*
 * A turret that wakes within 12 units of RudeBear.Bear, swaps its sprite, and spins and fires
 * outward while awake. It dies after taking 5 health of layer 10 Megablast damage.
 */
using UnityEngine;

public class ImmortalCrab : MonoBehaviour {

public Sprite asleepsprite;
public Sprite awakesprite;
public GameObject projectile;
private int number;
	// Use this for initialization
	void Start () {
		awake = false;
		number = 0;
		hp = 5f;
	}

private float hp;
private bool awake;

void Die(){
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
	
	
    if(Vector2.Distance(transform.position, RudeBear.Bear.transform.position) < 12f ){
	awake = true;
	GetComponent<SpriteRenderer>().sprite = awakesprite;
    }else{
	awake = false;
	GetComponent<SpriteRenderer>().sprite = asleepsprite;
	}
	
	if(awake){
	rigidbody2D.AddTorque(-100f);
	// number counts fixed steps and keeps its value while asleep. Reaching 6 fires a shot and
	// resets the count, so the crab fires once every six steps.
	number++;
	if(number > 5){
	number = 0;
	GameObject shot =Instantiate(projectile, transform.TransformPoint(new Vector3(0f,1f,0f)), transform.rotation) as GameObject; 
	// Velocity points along the crab's rotated up axis, at eight times the spawn offset.
	shot.rigidbody2D.velocity = (shot.transform.position-transform.position)*8f;
	}
	}
 	}
}
