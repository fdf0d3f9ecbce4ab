/*
 * Moves this object along x to follow the ball, clamped between two border transforms;
 * ChangeTarget makes it follow target instead.
 */
using UnityEngine;

public class ProjectileFollow : MonoBehaviour {
    public Transform ball;
    public Transform target;
	public Transform farLeft;
	public Transform farRight;
	private bool outOfBorders = false;

	public static bool canFollow = true;

	public void ChangeTarget() {
	    ball = target;
	}

	void Update () {
	    if (canFollow) {
		    Vector3 projPos = transform.position;
		    projPos.x = ball.position.x;

		    if (projPos.x > farRight.transform.position.x || projPos.x < farLeft.transform.position.x) {
		        // outOfBorders is never reset, so parallax is switched off only the first time the
		        // ball passes a border.
		        if (!outOfBorders) {
		            outOfBorders = true;
		            BackgroundParallax.bgParallax.enabled = false;
		        }
		    }

		    projPos.x = Mathf.Clamp(projPos.x, farLeft.position.x, farRight.position.x);

		    transform.position = projPos;
		}
	}
}
