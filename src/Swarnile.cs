/*
 * Homing enemy that speeds toward the bear within 20 units and coasts to a stop beyond that, turns
 * toward its velocity, drops a trail effect every second physics step, and is destroyed once hp,
 * starting at 4, reaches zero through Damage or contact with layer 10 objects.
 */
using UnityEngine;
public class Swarnile : MonoBehaviour {
Transform rudey;
public GameObject AP;
public GameObject effect;
float hp;
int ghostcount;
// Use this for initialization
void Start () {
	rudey = RudeBear.Bear.transform;
		hp = 4;
		ghostcount = 0;
}
public void Damage(float damage){
	hp -= damage;
	if(hp <= 0){
		Die();
	}
}
void OnCollisionEnter2D(Collision2D Hit){
	if(Hit.collider.gameObject.layer == 10){
		hp -= Hit.collider.GetComponent<Megablast>().damage;
		if(hp <= 0){
			Die();
		}
	}
}
void OnCollisionStay2D(Collision2D Hit){
	if(Hit.collider.gameObject.layer == 10){
		// Damage is taken again on each physics step the contact lasts, so staying against a layer
		// 10 object keeps draining hp.
		hp -= Hit.collider.GetComponent<Megablast>().damage;
		if(hp <= 0){
			Die();
		}
	}
}
void Die(){
	Destroy(this.gameObject);
}
void spawnghost(){
	Instantiate(effect,AP.transform.position,Quaternion.identity);
}
void FixedUpdate () {
	ghostcount++;
	if(ghostcount > 1){
		spawnghost();
		ghostcount = 0;
	}
	if(Vector2.Distance(transform.position,rudey.position) < 20){
		// The pull grows with the square of the distance: at 10 units it adds 100/200 = 0.5 per
		// step.
		float pull = Mathf.Pow(Vector3.Distance(transform.position,rudey.position),2) / 200f;
		rigidbody2D.velocity = rigidbody2D.velocity + pull*(new Vector2(rudey.position.x - transform.position.x,rudey.position.y - transform.position.y).normalized);
	}
	else{
		rigidbody2D.velocity = rigidbody2D.velocity*0.9f;
	}
		Quaternion direction = Quaternion.EulerAngles(0,0,Mathf.Atan2(rigidbody2D.velocity.y,rigidbody2D.velocity.x));
		transform.rotation = Quaternion.Slerp(transform.rotation, direction, 0.3f);
}
}
