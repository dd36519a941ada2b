/*
 * Tints every object tagged Colour by how close the bear is to the bad and good doors: red grows
 * as it nears the bad door and green as it nears the good one.
 */
using UnityEngine;

public class Colourer : MonoBehaviour
{
	
	Transform RudeBear;
	
	public GameObject baddoor;
	public GameObject gooddoor;
	
	void Start()
	{
		RudeBear = (FindObjectOfType(typeof(RudeBear)) as RudeBear).transform;
	}
	
	void FixedUpdate ()
	{
		// Unless both doors are assigned, the nearest Door-tagged objects named baddoor and
		// gooddoor are looked up each step; if one is not found, its colour channel stays at 50.
		if(baddoor == null || gooddoor == null) {
			float baddist = Mathf.Infinity;
			float gooddist = Mathf.Infinity;
			GameObject badobj = null;
			GameObject goodobj = null;
			
			foreach(GameObject Door in GameObject.FindGameObjectsWithTag ("Door")) {
				if(Door.name == "baddoor") {
					 float dist = Vector2.Distance (RudeBear.transform.position, Door.transform.position);
					 if (baddist > dist)
					 {
					     baddist = dist;
					     badobj = Door;
					 }
				}
				else if (Door.name == "gooddoor") {
					float dist = Vector2.Distance (RudeBear.transform.position, Door.transform.position);
					 if (gooddist > dist)
					 {
					     gooddist = dist;
					     goodobj = Door;
					 }
				}	
			}
			
			float badval = 0;
			float goodval = 0;
			if(badobj != null) {
				// 4/distance capped at 1 gives full strength within 4 units and half at 8, so each
				// channel runs from 50 up to 150.
				badval = Mathf.Min(1,4/Vector2.Distance(badobj.transform.position,RudeBear.position));
			}
			if(goodobj != null) {
				goodval = Mathf.Min(1,4/Vector2.Distance(goodobj.transform.position,RudeBear.position));
			}
			
			foreach(GameObject colobj in GameObject.FindGameObjectsWithTag("Colour")) {
				colobj.renderer.material.color = new Color32((byte)(50+100*badval),(byte)(50+100*goodval),50,255);
			}
		}
		else {
			float badval = Mathf.Min(1,4/Vector2.Distance(baddoor.transform.position,RudeBear.position));
			float goodval = Mathf.Min(1,4/Vector2.Distance(gooddoor.transform.position,RudeBear.position));
			
			foreach(GameObject colobj in GameObject.FindGameObjectsWithTag("Colour")) {
				colobj.renderer.material.color = new Color32((byte)(50+100*badval),(byte)(50+100*goodval),50,255);
			}
		}
	}
}
