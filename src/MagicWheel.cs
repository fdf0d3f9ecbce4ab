/*
 * Spins a wheel that slows to a stop and picks a result from the stopped angle. StartWheel resets
 * the speed, turns on rotation and starts DecreaseSpeed, which lowers the speed in random steps.
 * When the wheel stops, the coin sector awards a coin and a lottery win and allows another spin.
 * Any other sector stores the target in GameController and swaps the spin button for the play
 * button. magicWheelisStarted blocks a new spin while one runs, and only the coin result clears
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MagicWheel : MonoBehaviour {

    public float speed = 1f;
    private float startSpeed;
    public float minSpeed = 1f;
    public float maxDecrease = 1f;
    public float decreaseSpeed = 0.1f;
    public float minDecrease;
    public GameObject playButton;
    public GameObject spinButton;

    public RectTransform rt;

    private bool rotate;
    private bool coin;

    private float angle;

    public Target target;

    private bool magicWheelisStarted;
  
    void Start () {
        startSpeed = speed;
    }

    public void StartWheel()
    {

        if(magicWheelisStarted)
            return;

        GameData.PlaySound(Settings.MySettings._magicWheel);

        speed = startSpeed;

        rotate = true;

        StartCoroutine("DecreaseSpeed");

    }

    IEnumerator DecreaseSpeed()
    {

        target = Target.empty;
        magicWheelisStarted = true;

        // Each step subtracts a random amount between minDecrease and maxDecrease, then waits
        // decreaseSpeed seconds. So decreaseSpeed is a delay between steps, not a rate.
        while (speed > minSpeed)
        {
            float decreaseValue = Random.Range(minDecrease, maxDecrease);
            speed -= decreaseValue;
            yield return new WaitForSeconds(decreaseSpeed);
        }

        rotate = false;

        angle = rt.localRotation.eulerAngles.z;

        // Folds the angle into 0–180, so opposite halves of the wheel give the same result.
        // Example: 250 becomes 70.
        if(angle >= 180f)
        {
            angle = angle - 180f;
        }

        // There are four 45-degree sectors: 0–45 legs, 45–90 coin, 90–135 head, 135–180 body.
        // Example: 70 / 45 is about 1.56, which is the coin sector.
        if (angle/45f < 1f)
        {
            target = Target.legs;
        }
        else if(angle/45f < 2f)
        {
            target = Target.empty;
            coin = true;
        }
        else if (angle/45f < 3f)
        {
            target = Target.head;
        }
        else if (angle/45f <4f)
        {
           target = Target.body;
        }


        if (coin)
        {
            coin = false;

            target = Target.empty;
            GameController.golfController.CollectCoin(null);
            GameData.gameData.LotteryWinner();
            magicWheelisStarted = false;
        }
        else
        {
            spinButton.SetActive(false);
            playButton.SetActive(true);

            string aim = target.ToString();

            GameController.hitTarget = aim;
            GameController._hitTarget = target;
        
        
            Debug.Log(aim);
        }

    }

    void Update () {
        if(rotate)
        {
            // Rotates clockwise about z at speed degrees per second.
            rt.Rotate(-Vector3.forward, speed * Time.deltaTime);
        }

    }
}
