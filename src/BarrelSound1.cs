/*
 * Plays the shared barrel-hit clip at a random pitch when a 2D collision is faster than the
 * Settings threshold.
 */
using UnityEngine;

public class BarrelSound1 : MonoBehaviour {

	public AudioSource source;

	void Awake(){
		if (source == null) {
			source = gameObject.GetComponent<AudioSource> ();
		}
	}

	void OnCollisionEnter2D(Collision2D col){
		if (col.relativeVelocity.magnitude > Settings.MySettings._minBarrelMagnitude) {
			// The float overload of Random.Range gives a pitch from half to one and a half times
			// normal.
			source.pitch = Random.Range (0.5f, 1.5f);
			source.PlayOneShot (Settings.MySettings._barrelHit);
		}
	}
}
