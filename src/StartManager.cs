/*
 * Runs the main menu: the sound toggle, the external links and the level window. The tab to reopen
 * is kept in PlayerPrefs under two keys. SetWindowPrefs writes them, and on a later menu load
 * Start reads them, opens the level window on the golf or rocket tab, and resets the flag. On the
 * first menu load of a run, both keys are deleted.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartManager : MonoBehaviour {
	public Sprite SoundOn;
	public Sprite _SoundOnPressed;
	public Sprite SoundOff;
	public Sprite _SoundOffPressed;
	public Button Sound;

	public GameObject _customWindow;
	public GameObject _levelWindow;
	public GameObject _currency;

	public Tabs _golfTab;
	public Tabs _rocketTab;

	/// <summary>
	/// Static, so it survives scene loads; it is false only on the first menu load of a run.
	/// </summary>
	static bool gameStarted;

	public static System.Action<Tabs> setPref;

	void OnEnable()
	{
		// Reassigned on each enable, so the static delegate targets the current menu instance.
		setPref = (Tabs Tabs) => SetWindowPrefs (Tabs);
	}
	// Use this for initialization
	void Start () {
		GameData.ChangeOST (Settings.MySettings._mainMenuTheme, 0);
		_levelWindow.SetActive (false);
		if (!gameStarted) {
			gameStarted = true;
			ClearMenuWindowPrefs ();
		}
		Tabs[] tabs = new Tabs[]{_golfTab,_rocketTab};
		// Golf is checked first and wins if both flags are set. The rocket branch also calls
		// SpriteBasedSelect on its tab.
		if (PlayerPrefs.GetInt (Settings.MySettings._setGolfWindowName, 0) > 0) {
			print ("starting with golf window");
			foreach (Tabs tab  in tabs) {
				tab._firstSelected = false;
			}
			_golfTab._firstSelected = true;
			// Reset to 0 so that a later menu load without a new choice does not reopen the
			// window.
			PlayerPrefs.SetInt(Settings.MySettings._setGolfWindowName, 0);
			SetWindowActiveState(_levelWindow);
		} else if(PlayerPrefs.HasKey(Settings.MySettings._setRocketWindowName) &&  PlayerPrefs.GetInt (Settings.MySettings._setRocketWindowName, 0) > 0) {
			print ("starting with rocket window");
			foreach (Tabs tab  in tabs) {
				tab._firstSelected = false;
			}
			_rocketTab._firstSelected = true;
			_rocketTab.SpriteBasedSelect (false);
			PlayerPrefs.SetInt(Settings.MySettings._setRocketWindowName, 0);
			SetWindowActiveState(_levelWindow);
		}


	}

	/// <summary>
	/// Refreshes the sound button after each scene load so it matches GameData.soundOn.
	/// </summary>
	void OnLevelWasLoaded(){
		SetSoundSprite ();
	}


	public void YouTube()
	{
		GameData.PlaySound (Settings.MySettings._click);
		Application.OpenURL("https://www.youtube.com/ExampleChannel");
	}
	
	public void Rate()
	{
		GameData.PlaySound (Settings.MySettings._click);
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
	
	public void About()
	{
		GameData.PlaySound (Settings.MySettings._click);
		Application.OpenURL("https://vk.com/example_studio");
	}

	public void SwitchSound()
	{
		GameData.soundOn = !GameData.soundOn;
		SetSoundSprite ();
	}
	
	/// <summary>
	/// Sets the listener volume to 1 or 0 and swaps both the normal and pressed sprites. The click
	/// sound plays only when sound is turned on.
	/// </summary>
	void SetSoundSprite()
	{
		SpriteState st = new SpriteState ();
		if (GameData.soundOn) {
			AudioListener.volume = 1;
			st.pressedSprite = _SoundOnPressed;
			Sound.spriteState = st;
			Sound.image.sprite = SoundOn;
			GameData.PlaySound (Settings.MySettings._click);
		} else {
			AudioListener.volume = 0;
			st.pressedSprite = _SoundOffPressed;
			Sound.spriteState = st;
			Sound.image.sprite = SoundOff;
		}
	}

	void ClearMenuWindowPrefs()
	{
		PlayerPrefs.DeleteKey (Settings.MySettings._setGolfWindowName);
		PlayerPrefs.DeleteKey (Settings.MySettings._setRocketWindowName);
	}

	public void SetWindowPrefs(Tabs myTab)
	{
		// Both keys are cleared first, so at most one tab flag is set afterwards.
		SetWindowPrefs (0);
		if (myTab == _golfTab) {
			PlayerPrefs.SetInt (Settings.MySettings._setGolfWindowName, 1);
		}
		else if (myTab == _rocketTab) {
			PlayerPrefs.SetInt (Settings.MySettings._setRocketWindowName, 1);
		}
	}

	void SetWindowPrefs(int i)
	{
		PlayerPrefs.SetInt (Settings.MySettings._setGolfWindowName, i);
		PlayerPrefs.SetInt (Settings.MySettings._setRocketWindowName, i);
	}

	void PrintPrefs()
	{
		print (PlayerPrefs.GetInt (Settings.MySettings._setGolfWindowName, 0));
		print (PlayerPrefs.GetInt (Settings.MySettings._setRocketWindowName, 0));
	}

	/// <summary>
	/// Acts only when given _levelWindow, toggling it with the currency panel following its state.
	/// The click sound plays on every call.
	/// </summary>
	public void SetWindowActiveState(GameObject obj = null)
	{
		GameData.PlaySound (Settings.MySettings._click);
		if (obj == _levelWindow) {
			if (_levelWindow.activeSelf) {
				_levelWindow.SetActive (false);
				_currency.SetActive (false);
			} else {
				_levelWindow.SetActive (true);
				_currency.SetActive (true);
			}
		}
	}
}
