/*
 * Stores game-wide tuning as a ScriptableObject asset: audio clips, sprites, prices, thresholds,
 * timings and probabilities. Gameplay scripts read it through the static MySettings accessor.
 * OnEnable records the loaded asset as the shared instance. The getter falls back to searching
 * loaded objects and finally creates a new instance, so callers never receive null.
 */
using UnityEngine; 
using System.Collections.Generic;

[CreateAssetMenu]
public class Settings : ScriptableObject {

	public AudioClip _mainMenuTheme;
	public AudioClip _showOST;
	public AudioClip _showOSTOnNoFuel;

	public AudioClip _magicWheel;
	public AudioClip _notEnoughCoins;
	public AudioClip _notEnoughPotatos;
	public AudioClip _unlockLevel;
	public AudioClip _buyClothes;
	public AudioClip _click;
	public AudioClip _clickSelect;
	public AudioClip _coinCollected;
	public AudioClip _potatoCollected;
	public AudioClip _superPotatoCollected;
	public AudioClip _boxHit;
	public AudioClip _barrelHit;
	public AudioClip _canonShot;
	public AudioClip _winRound;
	public AudioClip _loseRound;
	public AudioClip _newItem;
	public AudioClip _explosion;
	public AudioClip _lowFuel;
	public AudioClip _refuel;
	public AudioClip _ballKick;

	public AnimationCurve _potatoBonusCurve;
	public int _potatoBonusCount;

	public Sprite[] _golfAims;
	public Sprite _winWindow;
	public Sprite _loseWindow;

	public List<int> _levelPrices;

	public string _setGolfWindowName;
	public string _setRocketWindowName;

	public int[] _golf_rewards;

	public int _adsFrequency = 2;
	/// <summary>
	/// Range only limits the inspector slider; values set from code are not clamped.
	/// </summary>
	[Range(0, 20)]
	public float _minBoxMagnitude = 2f;
	[Range(0, 20)]
	public float _minBarrelMagnitude = .8f;

	public ItemCollection _headCollection;
	public ItemCollection _bodyCollection;

	public int _maxAttempts = 3;

	public float _invokeLoseWinTimeG = 4f;
	public float _invokeLoseWinTimeRM = 1f;
	public float _starActivationDelay = .4f;
	public float _remindDelay = .2f;
	public float _minBallReactVelocity = 8f;
	public float _minBoxVelocity = 4f;

	public int _flightPriceMult = 1;
	public int _randomItemPrice = 15;
	/// <summary>
	/// On an int field, Range shows a whole-number slider from 0 to 10.
	/// </summary>
	[Range(0f, 10f)]
	public int _coinRewardModifier = 1;
	[Range(0f, 1500f)]
	public float _liftSpeed = 800f;
	[Range(0f,100f)]
	public int _superPotatoReward = 10;

	/// <summary>
	/// RefuelController compares this with one uniform roll per barrel.
	/// </summary>
	[Range(0f, 1f)]
	public float _refuelSpawnProb = .1f;
	[Range(0f, 1f)]
	public float _refuelCapacity = .2f;
	[Range(0f, 1f)]
	public float _refuelWarning = .1f;

	public Sprite _upgradeComplete;
	public Sprite _winState;
	public Sprite _loseState;

	[Range(0f,5f)]
	public float _strokeBlinkingPeriod = .5f;

	[Range(0f, 5f)]
	public float _fuelWarningBlinkingPeriod = .5f;

	/// <summary>
	/// Refuel multiplies deltaTime by this while fading, so 10 clears full alpha in about a tenth
	/// of a second.
	/// </summary>
	public float _refuelFadeInSpeed = 10f;
	[Range(0f, 1f)]
	public float _engineValueModifier;

	static Settings mySettings;

	private void OnEnable(){
		mySettings = this;
	}

	public static Settings MySettings {
		get { 
			// Unity's bool test on objects also treats destroyed assets as missing.
			if (!mySettings) {
				mySettings = FindObjectOfType<Settings> ();
			}
			if(!mySettings){
				// A created instance has no asset behind it: its clips, sprites and collections
				// are unassigned, and numbers keep their initializer values.
				mySettings = CreateInstance<Settings> ();
			} 
			return mySettings;
		}
		set { mySettings = value; }
	}
}
