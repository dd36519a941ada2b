using UnityEngine;

/// <summary>
/// Fades its full-screen texture from clear to black, then loads the next level.
/// </summary>
public class fade : MonoBehaviour {

	bool going;
	float alpha;

	void Start () {
		alpha = 0;
		guiTexture.color = new Color (0, 0, 0, alpha);
	}

	public void Go () {
		going = true;
	}

	void FixedUpdate () {
		if (going) {
			alpha += 0.02f;
			guiTexture.color = new Color (0, 0, 0, alpha);
			if (alpha >= 1) {
				going = false;
				Application.LoadLevel (Application.loadedLevel + 1);
			}
		}
	}
}
