/*
 * When a body part collides with the ball or a box, turns the impact speed into a gravity scale
 * between 0 and 1 and passes it to GravityScale. The first ball hit also points the camera at this
 * part. It sets a static flag that makes every ReactToBall ignore all later collisions.
 */
using UnityEngine;

public class ReactToBall : MonoBehaviour {

    public static bool haveBodyCollision;
    public CameraFollow follow;
    public GravityScale _gScale;

    void OnCollisionEnter2D(Collision2D other)
    {
        if (haveBodyCollision)
        {
            return;
        }

        if (other.gameObject.CompareTag("Ball") || other.gameObject.CompareTag("Box"))
        {
            float maxMagnitude = 0f;

            if (other.gameObject.CompareTag("Ball"))
            {
                haveBodyCollision = true;
                follow.ChangeTargetChink(transform);
                maxMagnitude = Settings.MySettings._minBallReactVelocity;
            }
            else
            {
                maxMagnitude = Settings.MySettings._minBoxVelocity;
            }

          // Uses the larger axis of the relative velocity. Example: (3, -8) gives 8, which against
          // a threshold of 10 gives a scale of 0.8. Results above 1 are capped at 1.
          float maxAxe =  Mathf.Max(Mathf.Abs(other.relativeVelocity.x), Mathf.Abs(other.relativeVelocity.y));

          float scale = maxAxe / maxMagnitude;

            if (scale > 1)
                scale = 1;
        
            _gScale.SetGravity(scale);

        }
    }


}
