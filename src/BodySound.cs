/*
 * Plays the shared audio source at a random pitch when this body hits a ball or the ground hard
 * enough.
 */
using UnityEngine;

public class BodySound : MonoBehaviour {
    public AudioSource source;
    public float minMagnitude = 1;

    void Awake(){
        if (source == null)
	        source = gameObject.GetComponentInParent<AudioSource>();
    }

	void OnCollisionEnter2D(Collision2D col){
	    // Impacts at or below minMagnitude make no sound.
	    if (col.relativeVelocity.magnitude > minMagnitude) {
		    if (col.gameObject.CompareTag("Ball") || col.gameObject.CompareTag("Ground")) {
		        source.pitch = Random.Range(1f, 2f);
		        source.Play();
		    }
		}
	}
}
