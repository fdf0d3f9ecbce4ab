/*
 * Applies the ball's stored kick impulse and plays the kick sound when ex is called.
 */
using UnityEngine;

public class BallStarter : MonoBehaviour {


    public BallMover ballMover;

    public void ex()
    {
        ballMover.ApplyForce();
        GameData.PlaySound(Settings.MySettings._ballKick);
    }
}
