/*
 * Spins clockwise each frame by BallMover's wind value times speed, only while the environment
 * flag is on.
 */
using UnityEngine;

public class Wheel : MonoBehaviour {

	public float speed = 1f;

    public static float rotateValue = 0;

    void Update()
    {
        if (GameController.environment)
        {
            transform.Rotate(-Vector3.forward, rotateValue * speed);
        }
    }
}
