/*
 * A player projectile whose behaviour and damage are picked by attacktype: 1 weaves, 2 arcs upward
 * like a rocket, 3 is a charge shot that grows until fired, and 4 spins and homes on layer 13
 * objects. Awake sets the damage and starting state, and Fire launches the shot horizontally.
 * FixedUpdate drives the per-type motion and a 10 second lifetime, and collisions report hits and
 * end a charge.
 */
using UnityEngine;
using System.Collections;

public class Megablast : MonoBehaviour {

	public int attacktype;
	private float chargespeed = 1f;
	private bool charging;
	
	public Sprite s1;
	public Sprite s2;
	
	private float spawntime;
public float damage;
private int counter;

	/// <summary>
	/// Switches the first child's particle emission off for one frame, then back on.
	/// </summary>
	IEnumerator rocketspawn(){
	GameObject particlething = null;
		foreach (Transform t in transform)
{
 particlething = t.gameObject;
 break;
}
	if(particlething != null){
	particlething.GetComponent<ParticleSystem>().enableEmission = false;
yield return new WaitForEndOfFrame();
	particlething.GetComponent<ParticleSystem>().enableEmission = true;
	}
	}
	
	void Awake () {
	
	// Type 3 starts at 0.3 scale and grows in FixedUpdate until Fire clears charging.
	if(attacktype == 3){
	chargespeed = 1.5f;
		transform.localScale = new Vector3(0.3f, 0.3f,0.3f);
	charging = true;
	}
	counter = 0;
		spawntime = Time.time;
		if(attacktype == 0){
		damage = 1f;
		}
		if(attacktype == 1){
		damage = 1.5f;
		}else{
		 if(attacktype == 2){
		 damage = 2f;
		 
		 if(attacktype == 2){
		transform.rotation = Quaternion.EulerAngles(0,0,-Mathf.PI/2);
		}
		StartCoroutine(rocketspawn());
		}
		}
	if(attacktype == 4){
	damage = 3f;
	}
	}

void OnCollisionEnter2D(Collision2D Hit){
	if(Hit.gameObject.layer != 9 && Hit.gameObject.layer != 8){
		Spawnstuff.spawn.PlayHit(attacktype);
	}
	if(charging){
	print(Time.time + " stopcharge");
		RudeBear.Bear.stopcharge();
	}
	// A fired charge shot survives only when fully grown (z scale 1.6) and hitting layer 13; every
	// other collision destroys the projectile.
	if(!charging  && attacktype == 3){
		if(transform.lossyScale.z < 1.6f || Hit.collider.gameObject.layer != 13){
			Destroy(gameObject);
		}
	}else{
	Destroy(gameObject);
	}
}

void OnCollisionStay2D(Collision2D Hit){
	
		Spawnstuff.spawn.PlayHit(attacktype);
	
	if(charging){
	print(Time.time + " stopcharge");
		RudeBear.Bear.stopcharge();
	}
	if(!charging  && attacktype == 3){
		if(transform.lossyScale.z < 1.6f || Hit.collider.gameObject.layer != 13){
			Destroy(gameObject);
		}
	}else{
	Destroy(gameObject);
	}
}

	public void Fire(bool right) {
	transform.parent = null;
	if(attacktype == 3 ){
	
	
	gameObject.AddComponent<Rigidbody2D>();
		// Mass scales with charge, so a full shot at z 1.6 gets a mass of 1000.
		rigidbody2D.mass =  transform.lossyScale.z/1.6f* 1000f;
		rigidbody2D.gravityScale=0f;
		rigidbody2D.angularDrag =0f;
		rigidbody2D.drag = 0f;
		charging =false;
		foreach (Transform child in transform)
{
	Destroy(child.gameObject);
}
	}
		// Types other than 3 must already carry a Rigidbody2D.
		if(right) rigidbody2D.velocity = new Vector2(30f,0);
		else rigidbody2D.velocity = new Vector2(-30f,0);
	}
	
	void FixedUpdate () {
	    if(Time.time-spawntime > 10f){
				Destroy(gameObject);
		}
		if(attacktype == 2){
			
			
			
			rigidbody2D.velocity += new Vector2(0,3);
			transform.rotation = Quaternion.EulerAngles(0,0,-Mathf.PI/2 + Mathf.Atan2(rigidbody2D.velocity.y,rigidbody2D.velocity.x));
		}else{if(attacktype == 3){
		// Damage follows scale, capped at 5; at z 0.8 it is 2.5.
		damage = Mathf.Min(5f,transform.lossyScale.z/1.6f*5f);
		print(damage);
		if(charging){
		if(transform.lossyScale.z < 1.6f){
		// Z grows 0.015 per step from 0.3, so with a unit-scale parent a full charge takes about
		// 87 steps.
		transform.localScale += new Vector3(0.05f*chargespeed,0.05f*chargespeed,0.01f*chargespeed);
			}
			}
		
		}else{
		
		 if(attacktype == 1){
		 counter ++;
		 if(counter > 1){
		 counter = 0;
		 if(GetComponent<SpriteRenderer>().sprite == s1){
		 GetComponent<SpriteRenderer>().sprite = s2;
		 }else{
		 GetComponent<SpriteRenderer>().sprite = s1;
		 }
		 
		 }
		 // A vertical speed of 15·sin(4πt) gives a weave period of 0.5 seconds; the sprite swaps
		 // every second step.
		 rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x,15f*Mathf.Sin(4f*Mathf.PI*(Time.time-spawntime)));
		 
		}else{
		 if(attacktype == 4){
		transform.Rotate(new Vector3(0,0,10f));
		
		float closest = float.PositiveInfinity;
		GameObject closestobject = null;
			foreach (GameObject go in (GameObject[])FindObjectsOfType(typeof(GameObject)))
		{
				if(go.layer  == 13 ){
			 float dist = Vector2.Distance(go.transform.position,transform.position);
			 if(dist < closest){
			 closest = dist;
			 closestobject = go;
		 }		}
		}
		if(closestobject != null){
		Vector2 dir = (closestobject.transform.position - transform.position).normalized;
		rigidbody2D.velocity += dir*2f;
		}

		}
		}
		}
	}
}
}
