/*
 * Plays the box-hit clip at a random pitch between 0.5 and 1.2 when a collision's relative speed
 * is above the configured minimum. Awake uses this object's own AudioSource if none is assigned.
 */
using UnityEngine;

public class Box : MonoBehaviour {

    public AudioSource source;

    private void Awake()
    {
        if(source == null)
        {
            source = gameObject.GetComponent<AudioSource>();
        }
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if(col.relativeVelocity.magnitude > Settings.MySettings._minBoxMagnitude) {
            source.pitch = Random.Range(0.5f,1.2f);
            source.PlayOneShot(Settings.MySettings._boxHit);
        }
    }
}
