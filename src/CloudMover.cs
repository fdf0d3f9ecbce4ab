/*
 * Drifts this object sideways each frame while the environment flag is on, faster the higher it
 * sits.
 */
using UnityEngine;

public class CloudMover : MonoBehaviour {
	private float currentSpeed;
	public static float speed = 0;
	public float leftBorder = -1f;
	public float rightBorder = 1f;
	public float maxY = 4.5f;

	void Update () {
	    if (GameController.environment == true) {
		    // Scales speed by height: at y 2.25 with maxY 4.5, the drift is half of speed.
		    currentSpeed = speed * (transform.position.y / maxY);
		    transform.localPosition = new Vector2(transform.localPosition.x + currentSpeed*Time.deltaTime, transform.localPosition.y);
		}
	}
}
