/*
 * Moves this wave toward negative local x every frame while GameController.environment is set, and
 * deactivates it once its world x passes the border for its layer.
 */
using UnityEngine;

public class WaveMover : MonoBehaviour {

	public float speed = 1f;
	public float leftBorder = -1f;
	public float rightBorder = 1f;
	public bool foregroundWave = true;

	void Destroy() {
		gameObject.SetActive (false);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (GameController.environment) {
			// Local x drops by speed per second. Assigning a Vector2 sets local z to 0.
			transform.localPosition = new Vector2(transform.localPosition.x + -speed * Time.deltaTime, transform.localPosition.y);

			if (foregroundWave) {
				// The borders are checked against the world position, not the local position moved
				// above.
				if (transform.position.x < leftBorder) {
					Destroy ();
				}
			} else {
				if (transform.position.x > rightBorder) {
					Destroy ();
				}
			}
		}
	}
}
