using UnityEngine;

/// <summary>
/// Toggled by pressing up within reach, the way a door is used; its colour shows the state.
/// </summary>
public class Switch : MonoBehaviour {

	public bool blue;
	bool updown;

	void FixedUpdate () {
		if (Input.GetAxis ("Vertical") > 0.1f) {
			// Only the step the button goes down counts, so holding up does not flicker it.
			if (!updown) {
				updown = true;
				if (Vector2.Distance (transform.position, RudeBear.Bear.transform.position) < 2) {
					blue = !blue;
				}
			}
		} else {
			updown = false;
		}
		renderer.material.color = blue ? Color.blue : Color.white;
	}
}
