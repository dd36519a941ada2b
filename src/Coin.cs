using UnityEngine;

public class Coin : MonoBehaviour {
	
	bool registered;
	
	public GameObject cointhing;

	// Use this for initialization
	void Start () {
		registered = false;
	}
	
	 void OnTriggerEnter2D(Collider2D Hit) {
		// registered blocks repeat pickups during the 0.1 s before destruction.
		if(!registered) {
			if(cointhing != null) {
				Instantiate(cointhing,transform.position,transform.rotation);
			}
			registered = true;
			// The coin value is parsed from the object name, so the name must be an integer or
			// Parse throws.
			Console.console.coins += int.Parse(name);
			Destroy(gameObject,0.1f);
		}
	} 
	
	// Update is called once per frame
	void Update () {
	}

}
