/*
 * Drives the launched player: before firing the barrel swings between 0 and 90 degrees,
 * SelectDirection fixes the angle and fires one impulse, and afterwards held left or right
 * controls burn fuel to push the body. Fuel changes go through JetCapacity so crossing the warning
 * threshold starts or stops a blinking gauge and a music change, and running dry sets gameOver and
 * raises RMController._outOfFuel. After launch the camera zoom follows the body's speed, and other
 * code refuels through _refuelDelegate while this component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cannon : MonoBehaviour
{
    public delegate void FuelControl();
    public Upgrades _cannonForceValues;
    public Upgrades _jetCapacityValues;
    public Upgrades _controlValues;
    public Image _fuelFill;
    public Image _fuelWarning;
    /// <summary>
    /// Points at Refuel from OnEnable until OnDisable and is null otherwise.
    /// </summary>
    public static FuelControl _refuelDelegate;
    public AudioSource _source;
    private int cannonForce;
    private float jetCapacity;
    private float startJetCapacity;
    private float warningCapacity;
    private bool fuelWarning;
    private float engineForce;
    private float leftEngineForce;
    private float rightEngineForce;
    private float direction = 1;
    private bool directionSelected = true;
    public float cannonAngleSpeed = 1;
    public Rigidbody2D[] rigidbodies;
    public Rigidbody2D _body;
    public Transform _cannonTransform;
    public TurControl _leftControl;
    public TurControl _rightControl;
    private float dir;
    private bool updateCameraSize;
    public Vector2 _MinMaxCamSize;
    public float _XYMinVelocity = 4;
    public float _camResizeSpeed = 1;
    private float maxCamDifference;
    private float size;
    private bool fired;
    public SpriteRenderer _cannon;
    public SpriteRenderer _cannonBase;
    public SpriteRenderer _engineFireLeft;
    public SpriteRenderer _engineFireRight;
    private float _timeSinceCanSelectDir;
    private int _startEngine = Animator.StringToHash("StartEngine");
    private int _stopEngine = Animator.StringToHash("StopEngine");
    private AnimatorStateInfo ainfo;
    private bool gameOver;

    private float JetCapacity
    {
        get { return jetCapacity; }
        set
        {
            jetCapacity = value;

            // Acts only on crossing the threshold: fuelWarning makes the sound and music change
            // happen once per dip, and going back above undoes them unless the game is over.
            if (jetCapacity <= warningCapacity && !fuelWarning)
            {
                fuelWarning = true;
                InvokeRepeating("FuelBlinking", 0, Settings.MySettings._fuelWarningBlinkingPeriod);
                _source.PlayOneShot(Settings.MySettings._lowFuel);
                GameData.ChangeOST(Settings.MySettings._showOSTOnNoFuel, Settings.MySettings._lowFuel.length);
            }
            else if (jetCapacity > warningCapacity && fuelWarning && !gameOver)
            {
                // With no name this stops every Invoke on this component, here the FuelBlinking
                // repeat.
                CancelInvoke();
                fuelWarning = false;
                _fuelWarning.enabled = false;
                GameData.ChangeOST(Settings.MySettings._showOST, 0);
            }
        }
    }

    public bool DirectionSelected
    {
        get { return directionSelected; }
        set { directionSelected = value; }
    }

    public bool GameOver
    {
        get { return gameOver; }
        set { gameOver = value; }
    }

    private void OnEnable()
    {
        _refuelDelegate = Refuel;
    }

    void Start()
    {
        cannonForce = _cannonForceValues._uPValues[GameData._cannonForce];
        jetCapacity = _jetCapacityValues._uPValues[GameData._jetPack];
        engineForce = _controlValues._uPValues[GameData._engineForce] * Settings.MySettings._engineValueModifier;
        startJetCapacity = jetCapacity;
        // Fuel is counted in seconds of burn, so 10 seconds and a setting of 0.2 warns at 2.
        warningCapacity = startJetCapacity * Settings.MySettings._refuelWarning;
        print("cannonForce is " + cannonForce);
        print("jetCapacity is " + jetCapacity);
        print("engineForce is " + engineForce);
        maxCamDifference = _MinMaxCamSize.y - _MinMaxCamSize.x;
    }

    private void Fire()
    {
        if (fired)
        {
            return;
        }

        // direction is the barrel angle in degrees (0..90) split linearly: at 45 degrees rfactor
        // is 0.5, so force 20 gives an impulse of (10, 10).
        float rfactor = direction / 90;
        float rFactorx = 1 - rfactor;
        for (int i = 0; i < rigidbodies.Length; i++)
        {
            rigidbodies[i].AddForce(new Vector2(cannonForce * rFactorx, cannonForce * rfactor), ForceMode2D.Impulse);
            rigidbodies[i].gravityScale = 1;
            updateCameraSize = true;
        }
        fired = true;
        GameData.PlaySound(Settings.MySettings._canonShot);
    }

    void FixedUpdate()
    {
        if (gameOver) return;

        if (!directionSelected)
        {
            // PingPong over 0..1 times 90 sweeps the barrel between 0 and 90 degrees; the timer
            // advances only while aiming, so the swing resumes where it stopped.
            dir = Mathf.PingPong(_timeSinceCanSelectDir * cannonAngleSpeed, 1);
            _cannonTransform.rotation = Quaternion.Euler(new Vector3(0, 0, dir * 90));
            _timeSinceCanSelectDir += Time.deltaTime;
        }

        if (updateCameraSize)
        {
            // Zoom grows with the share of speed along one axis: min 5, max 10 and velocity (8, 6)
            // give normalized x 0.8 and size 9; if no test passes the camera eases back to the
            // minimum.
            if (Mathf.Abs(_body.velocity.x) > _XYMinVelocity)
            {
                size = _MinMaxCamSize.x + (maxCamDifference * Mathf.Abs(_body.velocity.normalized.x));
                size = Mathf.Clamp(size, _MinMaxCamSize.x, _MinMaxCamSize.y);
            }
            else if (Mathf.Abs(_body.velocity.y) > _XYMinVelocity)
            {
                size = _MinMaxCamSize.x + (maxCamDifference * Mathf.Abs(_body.velocity.normalized.y));
                size = Mathf.Clamp(size, _MinMaxCamSize.x, _MinMaxCamSize.y);
            }
            else if (Mathf.Abs(_body.velocity.x) + Mathf.Abs(_body.velocity.y) > _XYMinVelocity)
            {
                // The two normalized components can sum to about 1.41, so the clamp keeps the size
                // at the maximum.
                size = _MinMaxCamSize.x + (maxCamDifference * (Mathf.Abs(_body.velocity.normalized.y) + Mathf.Abs(_body.velocity.normalized.x)));
                size = Mathf.Clamp(size, _MinMaxCamSize.x, _MinMaxCamSize.y);
            }
            else
            {
                size = _MinMaxCamSize.x;
            }
            Camera.main.orthographicSize = Mathf.MoveTowards(Camera.main.orthographicSize, size, Time.deltaTime * _camResizeSpeed);
        }

        // Holding left drives leftEngineForce but animates the animator on _rightControl, and the
        // right side mirrors this; each held side drains Time.deltaTime, so both together burn
        // fuel twice as fast.
        if (Input.GetKey(KeyCode.A) || _leftControl.Pressed)
        {
            if (jetCapacity > 0)
            {
                leftEngineForce = engineForce;
                JetCapacity -= Time.deltaTime;
                ainfo = _rightControl._animator.GetCurrentAnimatorStateInfo(0);
                if (!ainfo.IsName("StartJet"))
                {
                    _rightControl._animator.SetTrigger(_startEngine);
                }
            }
            else
            {
                _rightControl._animator.SetTrigger(_stopEngine);
                leftEngineForce = 0;
            }
        }
        else
        {
            _rightControl._animator.SetTrigger(_stopEngine);
            leftEngineForce = 0;
        }

        if (Input.GetKey(KeyCode.D) || _rightControl.Pressed)
        {
            if (jetCapacity > 0)
            {
                rightEngineForce = engineForce;
                JetCapacity -= Time.deltaTime;
                ainfo = _leftControl._animator.GetCurrentAnimatorStateInfo(0);
                if (!ainfo.IsName("StartJet"))
                {
                    _leftControl._animator.SetTrigger(_startEngine);
                }
            }
            else
            {
                _leftControl._animator.SetTrigger(_stopEngine);
                rightEngineForce = 0;
            }
        }
        else
        {
            _leftControl._animator.SetTrigger(_stopEngine);
            rightEngineForce = 0;
        }
        // gameOver makes the next FixedUpdate return early, so the out-of-fuel callback is raised
        // once.
        if (jetCapacity <= 0)
        {
            gameOver = true;
            _engineFireLeft.enabled = false;
            _engineFireRight.enabled = false;
            if (RMController._outOfFuel != null)
            {
                RMController._outOfFuel(true);
            }
        }
        ApplyForceOnFly();
    }

    private void ApplyForceOnFly()
    {
        if (!fired) return;
        // Each engine pushes up and outward in the body's local frame; with both held at force f
        // the sideways parts cancel, giving (0, 2f) as an impulse every physics step.
        Vector2 leftForce = new Vector2(-1.5f, 1) * leftEngineForce;
        Vector2 rightForce = new Vector2(1.5f, 1) * rightEngineForce;

        _body.AddRelativeForce(leftForce, ForceMode2D.Impulse);
        _body.AddRelativeForce(rightForce, ForceMode2D.Impulse);
        _fuelFill.fillAmount = Mathf.Clamp(jetCapacity, 0, Mathf.Infinity) / startJetCapacity;
    }

    private void Refuel()
    {
        if (gameOver) return;

        // Goes through the property so a refuel can clear the low-fuel warning.
        JetCapacity += startJetCapacity * Settings.MySettings._refuelCapacity;
        _fuelFill.fillAmount = Mathf.Clamp(jetCapacity, 0, Mathf.Infinity) / startJetCapacity;
        GameData.PlaySound(Settings.MySettings._refuel);
    }

    public void SelectDirection()
    {
        directionSelected = true;
        // Fire ignores repeat calls, so only the first selection launches.
        direction = _cannonTransform.rotation.eulerAngles.z;
        print("direction is " + direction);
        Fire();
    }

    private void FuelBlinking()
    {
        _fuelWarning.enabled = !_fuelWarning.enabled;
    }

    private void OnDisable()
    {
        _refuelDelegate = null;
    }
}
