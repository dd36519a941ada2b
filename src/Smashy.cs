/*
 * Runs a target whose health is the static smashyhp, one pool shared by every Smashy instance.
 * Each layer-10 collider must carry a Megablast; its damage is taken on contact and again every
 * physics step the contact lasts. At zero, Die spawns the gun upgrade and another green platform.
 */
using UnityEngine;

public class Smashy : MonoBehaviour {
	public static float smashyhp;
	// Use this for initialization
	void Start () {
	
	}
	
	void Die () {
		// dead blocks a second drop from hits landing before the deferred destroy.
		if (dead) return;
		dead = true;
		Instantiate(gunupgrade,transform.position + new Vector3(0,3,0),Quaternion.identity);
		Instantiate(greenplat,greenplat.transform.position + new Vector3(0,2,0),Quaternion.identity);
		Destroy(gameObject);
	}
	
	public GameObject gunupgrade,greenplat;
	bool dead;
	void OnCollisionEnter2D (Collision2D Hit) {
		if (Hit.gameObject != RudeBear.Bear.gameObject && Hit.gameObject.layer == 10)
		if (!GetComponent<AudioSource>().isPlaying)
		GetComponent<AudioSource>().Play();
		
		if (Hit.collider.gameObject.layer == 10) {
			smashyhp-=Hit.collider.GetComponent<Megablast>().damage;
			if (smashyhp<=0) {
				Die();
			}
		}
		
	}
	
	
	
	void OnCollisionStay2D (Collision2D Hit) {
		
		if (Hit.collider.gameObject.layer == 10) {
			smashyhp-=Hit.collider.GetComponent<Megablast>().damage;
			if (smashyhp<=0) {
				Die();
			}
		}
		
		
		
	}
}
