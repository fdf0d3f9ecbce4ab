/*
 * Pushes this rigidbody up with a constant force until it reaches _maxHeight. It then pushes down
 * until the body is back at or below its start height, and repeats. The force size comes from
 * Settings._liftSpeed.
 */
using UnityEngine;

public class Lift : MonoBehaviour {

    public float _maxHeight;

    private float _startHeight;

    private Transform tr;

    private bool moveDown;

    private Rigidbody2D rb2D;
	// Use this for initialization
	void Start () {
        tr = transform;
        _startHeight = tr.position.y;
        rb2D = gameObject.GetComponent<Rigidbody2D>();
	}


    void FixedUpdate()
    {
        if (tr.position.y < _maxHeight && !moveDown)
        {
            rb2D.AddForce(Vector2.up * Settings.MySettings._liftSpeed, ForceMode2D.Force);
        }
        else
        {
            // Once set, the downward push continues even after y falls below _maxHeight, until the
            // check below clears the flag at start height.
            moveDown = true;
            rb2D.AddForce(Vector2.down * Settings.MySettings._liftSpeed, ForceMode2D.Force);
        }

        if(tr.position.y <= _startHeight)
        {
            moveDown = false;
        }

        

    }

    

}
