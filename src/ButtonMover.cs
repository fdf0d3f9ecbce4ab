/*
 * Moves an object up and down between its starting height and floorTarget until the ball enters
 * this trigger. It then freezes the object and sets the pressed animation flag.
 */
using UnityEngine;

public class ButtonMover : MonoBehaviour {

    public GameObject obj;
    public float floorTarget;
    /// <summary>
    /// The top of the travel is the object's y at Start, so the object first moves down toward
    /// floorTarget.
    /// </summary>
    private float ceilTarget;
    public float speed = 1f;
    private float currenttarget;
    private bool updatePosition = true;
    public Animator anim;



	void Start () {
	
        ceilTarget = obj.transform.position.y;

        currenttarget = floorTarget;
	}
	
	void Update () {

        if (updatePosition)
        {
            float newZ = Mathf.MoveTowards(obj.transform.position.y, currenttarget, Time.deltaTime * speed);

            obj.transform.position = new Vector2(obj.transform.position.x, newZ);

            // MoveTowards lands exactly on the target, so these checks switch direction on the
            // frame each end is reached.
            if(Mathf.Approximately(obj.transform.position.y, floorTarget))
            {
                currenttarget = ceilTarget;
            }
            else if(Mathf.Approximately(obj.transform.position.y, ceilTarget))
            {
                currenttarget = floorTarget;
            }

        }
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("Ball"))
        {
            updatePosition = false;
            anim.SetBool("pressed", true);
        }

    }

	
}
