using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the shots' hit sounds and restarts the level when the player dies.
/// </summary>
public class Spawnstuff : MonoBehaviour {

	public static Spawnstuff spawn;

	// One hit sound per attack type, set in the scene.
	public AudioClip[] hits;

	void Awake () {
		spawn = this;
	}

	public void PlayHit (int attacktype) {
		audio.clip = hits [attacktype];
		audio.Play ();
	}

	public void Die () {
		StartCoroutine (Restart ());
	}

	/// <summary>
	/// Reloads the current level two seconds after the player's death, so they get another try.
	/// </summary>
	IEnumerator Restart () {
		yield return new WaitForSeconds (2f);
		Application.LoadLevel (Application.loadedLevel);
	}
}
