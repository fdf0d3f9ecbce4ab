/*
 * Takes an AudioSource from this object or a parent if none is assigned. On each collision it
 * checks the relative speed against minMagnitude and then the other object's tags.
 */
using UnityEngine;

public class CollisionSound : MonoBehaviour {

    public AudioSource source;

    public string[] Tags;
    public float minMagnitude = 1f;

    private void Awake()
    {
        if (source == null)
        {
            source = gameObject.GetComponentInParent<AudioSource>();
        }
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if(col.relativeVelocity.magnitude > minMagnitude)
        {
            // Passes for objects tagged Ground; an object has only one tag, so a Ground object can
            // never be the Ball.
            if(!col.gameObject.CompareTag("Ball") && col.gameObject.CompareTag("Ground"))
            {
                
            }
        }
    }
}
