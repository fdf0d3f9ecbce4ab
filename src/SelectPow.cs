/*
 * While selectPower is on, moves the power marker up and down between 0 and powerBallMaxPosition.
 * A tap multiplies the marker's height by powerValue and passes the result to the ball. hideBars
 * is invoked both inside the ball's SetPowerValues and again here, so each subscriber runs twice.
 * It also fades the marker and its background when hideBars fires.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;


public class SelectPow : MonoBehaviour, IPointerDownHandler {

    public static bool selectPower = false;

    public BallMover ball;

    public Transform powerBall;

    public GameObject powerBack;

    public float powerBallMaxPosition = 3.9f;

    public float powerValue = 2f;

    [Range(0.1f, 3f)]
	public float speed = 1f;

    float power = 0;

    float pow = 0;

    float currentAlfa;

    void Start()
    {
        BallMover.hideBars += StartFade;
        currentAlfa = powerBall.gameObject.GetComponent<SpriteRenderer>().color.a;
    }

    void Update () {

        if (selectPower)
        {
            // PingPong over 0 to 3.9 at speed 1 takes 3.9 seconds each way.
            pow = Mathf.PingPong(Time.time * speed, powerBallMaxPosition);
            powerBall.transform.localPosition = new Vector2(powerBall.transform.localPosition.x,pow);
        }
    }

    public void OnPointerDown(PointerEventData data)
    {
        if (selectPower)
        {
            selectPower = false;

            // Example: a marker at 2.5 with powerValue 2 gives power 5.
            power = pow * powerValue;

            ball.SetPowerValues(power);

            if (BallMover.hideBars != null)
            {
                BallMover.hideBars();
            }

        }

    }

    void StartFade()
    {
        StartCoroutine(Fade());
    }

    IEnumerator Fade() {

        while (currentAlfa > 0)
        {
            currentAlfa -= 0.05f;
            // The marker and its background share one alpha value, so they fade together.
            powerBall.gameObject.GetComponent<SpriteRenderer>().color = new Color(256, 256, 256, currentAlfa);
            powerBack.GetComponent<SpriteRenderer>().color = new Color(256, 256, 256, currentAlfa);
            yield return new WaitForEndOfFrame();
        }
    }

    void OnDisable()
    {
        BallMover.hideBars -= StartFade;
    }

}
