/*
 * Moves the kicked ball in four steps. The UI sets direction with SetDirValues, then power with
 * SetPowerValues, which fires hideBars and the Strike trigger. ApplyForce then applies both as one
 * impulse and turns on wind. FixedUpdate eases the wind toward a randomly chosen aim, shares it
 * with Wheel and CloudsSet through their static fields, and pushes the ball sideways while wind is
 * on. A result is sent to GameController once: on the first head, body or legs contact, or when
 * the ball slows below velocityTreshold while restart is still allowed.
 */
using UnityEngine;
using System.Collections;

public class BallMover : MonoBehaviour {

    public delegate void HideBars();

    public float minWindForce = 1f;
    public float maxWindForce = 2f;

    public float minwindTime = 2f;
    public float maxwindTime = 5f;

    private float windForce = 1f;
    private float windForceAim;
    public float windStep = 0.1f;
    public float velocityTreshold = 1f;

    public Transform wing;

    /// <summary>
    /// SelectDir and SelectPow add their fade routines to this static delegate, so both bars hide
    /// when power is set.
    /// </summary>
    public static HideBars hideBars;

    

    private float xDir;
    private float yDir;
    private float power;
    private bool wind;
    

    private bool checkIfStop;

    public Animator anim;
    

    /// <summary>
    /// Set on the first body-part contact. It blocks a second result from contacts and from the
    /// slow-down check.
    /// </summary>
    private bool haveResult;

    // Use this for initialization
    void Start () {

        windForce = Random.Range(minWindForce, maxWindForce);
        windForceAim = Random.Range(minWindForce, maxWindForce);

        StartCoroutine("ChangeWind");

    }

    public void SetDirValues(float xDirect, float yDirect)
    {
        xDir = xDirect;
        yDir = yDirect;
    }

    public void SetPowerValues(float pow)
    {
        power = pow;

        

        if (hideBars != null)
        {
            hideBars();
        }

        anim.SetTrigger("Strike");
    }

    public void ApplyForce()
    {
        // Example: direction (0.6, 0.4) with power 5 gives an impulse of (3, 2).
        gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(xDir * power, yDir * power), ForceMode2D.Impulse);
        wind = true;
        checkIfStop = true;
    }

    void OnCollisionEnter2D(Collision2D other)
    {

        if (other.gameObject.CompareTag("head"))
        {
            GameData.gameData.Sniper();
        }

        // Any body-part contact stops the wind and clears canRestart. This keeps the slow-down
        // check and Bound from reporting a second result.
        if (other.gameObject.CompareTag("head") || other.gameObject.CompareTag("body") || other.gameObject.CompareTag("legs"))
        {
            wind = false;
            GameController.canRestart = false;

            if (!haveResult)
            {
                haveResult = true;

                print("result is " + other.gameObject.tag);

                GameController.hitResult = other.gameObject.tag;

                GameController.Result();
            }
        }

        if (other.gameObject.CompareTag("Box"))
        {
            wind = false;
        }

    }

    /// <summary>
    /// While wind is off, picks a new wind aim after each random wait. Once ApplyForce turns wind
    /// on, the loop ends after its current wait, and the aim stays fixed for the rest of the
    /// flight.
    /// </summary>
    IEnumerator ChangeWind()
    {
        yield return new WaitForSeconds(Random.Range(minwindTime, maxwindTime));
        while(!wind)
        {
            windForceAim = Random.Range(minWindForce, maxWindForce);
            yield return new WaitForSeconds(Random.Range(minwindTime, maxwindTime));
        }
    }


	void FixedUpdate () {

        // Wind changes by at most windStep per second. With windStep 0.1, going from 1 to 2 takes
        // ten seconds.
        windForce = Mathf.MoveTowards(windForce, windForceAim, windStep * Time.fixedDeltaTime);

        Wheel.rotateValue = windForce;
        CloudsSet.speed = windForce / 6f;

        // The wing is mirrored on x whenever the wind value is negative.
        wing.localScale = windForce < 0 ? new Vector3(-1f,1f,1f) : new Vector3(1,1,1);

        if (wind)
            gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.right * windForce);

        if (checkIfStop && !haveResult)
        {
            // Only velocity.x is tested, so a ball moving left also counts as below the threshold.
            if(gameObject.GetComponent<Rigidbody2D>().velocity.x < velocityTreshold && GameController.canRestart)
            {
                GameController.canRestart = false;

                checkIfStop = false;

                GameController.Result();
            }
        }

    }


}
