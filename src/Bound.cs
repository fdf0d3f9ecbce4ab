/*
 * Reports a result when the ball leaves this trigger, clearing canRestart first so this fires only
 * once.
 */
using UnityEngine;


public class Bound : MonoBehaviour {

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Ball") && GameController.canRestart)
        {

            GameController.canRestart = false;
            GameController.Result();
        }
    }

}
