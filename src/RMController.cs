using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class RMController : MonoBehaviour
{
    public delegate void EndRoundConditions<T>(T param);
    [HeaderAttribute("Game Stuff")]
    public Camera _mainCam;
    public Text _coinsCount;
    public Text _potatosCount;
    public Text _coinsReward;
    public float _startCamSize = 5;
    public float _cannonCamSize = 5;
    public float _overViewTime = 1;
    public float _overViewCannonTime = .3f;
    public float _onFirePressedWaitTime = .5f;
    public Vector3 _startCamPos;
    public Vector3 _cannonCamPos;
    public float _lerpSpeed = 1;

    public Cannon _cannon;
    public GameObject _leftControl;
    public GameObject _rightControl;
    public GameObject _fireReminder;
    public GameObject _coinsRewardObj;
    public GameObject _levelResultObj;
    public GameObject _helpObject;

    public Image _gameOverBack;

    public static EndRoundConditions<int> _allBadgesCollected;
    public static EndRoundConditions<bool> _outOfFuel;
    private bool _canFire;

    public SpriteRenderer _body;
    public SpriteRenderer _bodyBack;
    public SpriteRenderer _face;
    public SpriteRenderer _hat;
    private bool gameOver;

    public bool _loadGameData;
    public static bool _updateSpawned;

    private InterstitialAd interstitial;
    private void OnEnable()
    {
        _allBadgesCollected += Win;
        _outOfFuel += Lose;
    }

    private void RequestInterstitial()
    {
#if UNITY_ANDROID
        string adUnitId = "YOUR_AD_UNIT_ID";
#elif UNITY_IPHONE
        string adUnitId = "YOUR_AD_UNIT_ID";
#else
        string adUnitId = "unexpected_platform";
#endif
        interstitial = new InterstitialAd(adUnitId);

        AdRequest request = new AdRequest.Builder()
                .Build();

        interstitial.LoadAd(request);
    }

    private void ShowAds()
    {
        GameData.adCounter++;
        if (GameData.adCounter % Settings.MySettings._adsFrequency == 0 && interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }

    private void Awake()
    {
        _updateSpawned = false;
        if (_loadGameData) GameData.gameData.Load();
        GameData.ChangeOST(Settings.MySettings._showOST, 0);
        CameraFollow.canFollow = false;
        _mainCam.orthographicSize = _startCamSize;
        _mainCam.transform.position = _startCamPos;
        StartCoroutine("MoveCamToTarget");
        _coinsCount.text = GameData.TotalCoins.ToString();
        _potatosCount.text = GameData._totalPotatos.ToString();

        print(GameData.gameData._lastHeadItem);
        print(GameData.gameData._lastBodyItem);
        ClothItem head = Settings.MySettings._headCollection._itemCollection.ToList().Find(f => f._id == GameData.gameData._lastHeadItem);
        ClothItem body = Settings.MySettings._bodyCollection._itemCollection.ToList().Find(f => f._id == GameData.gameData._lastBodyItem);

        if (head != null)
        {
            if (head.mustReplace || head._back == head._sprite)
            {
                _face.sprite = head._sprite;
                _hat.enabled = false;
            }
            else
            {
                _face.sprite = head._back;
                _hat.sprite = head._sprite;
                _hat.transform.localPosition = head._posInGame;
            }
        }

        if (body != null)
        {
            _body.sprite = body._sprite;
            _bodyBack.sprite = body._back;
        }
        RequestInterstitial();

        if (GameData._rmGamesPlayed == 0)
        {
            _helpObject.SetActive(true);
        }
    }

    private IEnumerator MoveCamToTarget()
    {
        yield return new WaitForSeconds(_overViewTime);
        float t = 0;

        while (t < 1)
        {
            _mainCam.orthographicSize = Mathf.Lerp(_startCamSize, _cannonCamSize, t);
            _mainCam.transform.position = Vector3.Lerp(_startCamPos, _cannonCamPos, t);
            t += Time.deltaTime * _lerpSpeed;
            yield return new WaitForEndOfFrame();
        }

        _mainCam.orthographicSize = _cannonCamSize;
        _mainCam.transform.position = _cannonCamPos;

        yield return new WaitForSeconds(_overViewCannonTime);
        _cannon.DirectionSelected = false;
        _canFire = true;
        InvokeRepeating("BlinkingButton", 0, .25f);
    }

    public void BlinkingButton()
    {
        if (_fireReminder.activeSelf)
        {
            _fireReminder.SetActive(false);
        }
        else
        {
            _fireReminder.SetActive(true);
        }
    }

    public void Fire()
    {
        if (!_canFire)
        {
            return;
        }
        _canFire = false;
        StartCoroutine(FireProcess());
    }

    private IEnumerator FireProcess()
    {
        CancelInvoke();
        _fireReminder.SetActive(false);
        _cannon.DirectionSelected = true;
        yield return new WaitForSeconds(_onFirePressedWaitTime);
        _updateSpawned = true;
        CameraFollow.canFollow = true;
        _cannon.SelectDirection();
        _leftControl.SetActive(true);
        _rightControl.SetActive(true);
    }

    private void Win(int count)
    {
        if (gameOver)
        {
            return;
        }

        gameOver = true;
        _cannon.GameOver = true;
        CameraFollow.canFollow = false;
        _gameOverBack.sprite = Settings.MySettings._winState;
        _coinsRewardObj.SetActive(true);
        int reward = count * Settings.MySettings._coinRewardModifier;
        _coinsReward.text = reward.ToString();
        GameData.TotalCoins += reward;
        Invoke("ShowWin", Settings.MySettings._invokeLoseWinTimeRM);
    }

    private void ShowWin()
    {
        GameData._rmGamesPlayed++;
        GameData.PlaySound(Settings.MySettings._winRound);
        _levelResultObj.SetActive(true);
        _coinsCount.text = GameData.TotalCoins.ToString();
        Invoke("ShowAds", 0.2f);
    }

    private void Lose(bool dosmth = false)
    {
        if (gameOver)
        {
            return;
        }

        gameOver = true;
        CameraFollow.canFollow = false;
        _gameOverBack.sprite = Settings.MySettings._loseState;
        _coinsRewardObj.SetActive(false);
        Invoke("ShowLose", Settings.MySettings._invokeLoseWinTimeRM);
    }

    private void ShowLose()
    {
        GameData._rmGamesPlayed++;
        GameData.PlaySound(Settings.MySettings._loseRound);
        _levelResultObj.SetActive(true);
        Invoke("ShowAds", 0.2f);
    }

    public void PlayAgain()
    {
        if (GameData.CanBuyCoins(GameData._jetPack * Settings.MySettings._flightPriceMult))
        {
            GameData.TotalCoins -= GameData._jetPack * Settings.MySettings._flightPriceMult;
            _coinsCount.text = GameData.TotalCoins.ToString();
            GameData.PlaySound(Settings.MySettings._unlockLevel);

            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
        else
        {
            PopUpSystem._popUpSystem.CallDialog("Not Enough Money");
        }
    }

    public void ToMainMenu()
    {
        GameData.PlaySound(Settings.MySettings._click);
        SceneManager.LoadScene("Start");
    }

    private void OnDisable()
    {
        _allBadgesCollected = null;
        _outOfFuel = null;
        GameData.gameData.Save();
    }

    private void OnDestroy()
    {
        interstitial.Destroy();
    }
}
