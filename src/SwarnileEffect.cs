/*
 * Shrinks a trail effect on each physics step, more slowly when crabammo is set, until it is
 * destroyed.
 */
using UnityEngine;
public class SwarnileEffect : MonoBehaviour {
public bool crabammo;
void FixedUpdate () {
	if(!crabammo){
			transform.localScale *= 0.97f;
	}
		else{
			transform.localScale *= 0.98f;	
		}
		if(transform.lossyScale.z < 0.2f){
			Destroy(this.gameObject);
		}
}
}
