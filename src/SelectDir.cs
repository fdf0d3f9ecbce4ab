/*
 * While selectDirection is on, swings an arrow between 0 and maxAngle degrees. A tap turns the
 * arrow's position into a clamped launch direction for the ball and hands control to power
 * selection. It also fades its parent sprite when BallMover.hideBars fires. In rocketMan mode,
 * direction selection is on from Start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class SelectDir : MonoBehaviour, IPointerDownHandler
{
    public bool rocketMan;

    /// <summary>
    /// Static, so every SelectDir shares one flag, which controls both the arrow swing and the tap.
    /// </summary>
    public static bool selectDirection = false;

    public BallMover ball;

    public Transform arrow;

    private float currentAlfa;

    public float normalizedX = 0.5f;
    public float normalizedY = 0.5f;

    public float maxYDirection = 0.8f;
    public float minXDirection  = 0.2f;

    [Range(0.1f, 2f)]
    public float arrowSpeed = 1f;
    public float maxAngle = 90f;

    private float dir = 0.5f;

    void OnEnable()
    {
        BallMover.hideBars += StartFade;
    }

    void Start () {

        if (rocketMan)
            selectDirection = true;

        currentAlfa = gameObject.GetComponentInParent<SpriteRenderer>().color.a;
	    
	}
	
	
	void Update () {

        if (selectDirection)
        {
            // dir goes from 0 to 1 and back. At arrowSpeed 1 one way takes a second, so the arrow
            // reaches maxAngle after one second.
            dir =  Mathf.PingPong(Time.time * arrowSpeed, 1f);
            arrow.rotation = Quaternion.Euler(new Vector3(0,0,dir * maxAngle));

        }
	}

    public void OnPointerDown(PointerEventData data)
    {
        if(selectDirection)
        {
            selectDirection = false;
            SelectPow.selectPower = true;

            // Both parts come from dir and are clamped separately, so the pair is not a unit
            // vector. Example: dir 0.9 gives (0.2, 0.8) after both clamps, and dir 0.3 gives (0.7,
            // 0.3).
            if (dir > maxYDirection)
            {
                normalizedY = maxYDirection;
            }
            else
            {
                normalizedY = dir;
            }

            normalizedX = 1 - dir;


            if (normalizedX < minXDirection)
            {
                normalizedX = minXDirection;
            }


            ball.SetDirValues(normalizedX, normalizedY);

            // The reminder is hidden only when a golf controller exists.
            if(GameController.golfController != null)
            GameController.golfController.StartCoroutine("HideReminder");

        }

    }


    void StartFade()
    {
        StartCoroutine(Fade());
    }




    /// <summary>
    /// Lowers alpha by 0.05 each frame, so a fully opaque sprite is gone after about 20 frames.
    /// </summary>
    IEnumerator Fade()
    {

        while (currentAlfa > 0)
        {
            currentAlfa -= 0.05f;
            gameObject.GetComponentInParent<SpriteRenderer>().color = new Color(256, 256, 256, currentAlfa);

            yield return new WaitForEndOfFrame();
        }
    }

    void OnDisable()
    {
        BallMover.hideBars -= StartFade;
    }
}
