/*
 * Drives one golf shot per scene load. Awake resets the static flags that other scripts read, and
 * Play shows the aim and starts direction selection. The static Result compares hitResult with
 * hitTarget and goes to Win or Miss. Misses and the retry flag are static, so a reload started by
 * Miss keeps the count. Win turns the unused attempts into stars, coins and saved progress, and
 * both outcomes end in ShowResult.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs a golf level: the target from the magic wheel, the coins, and the result of each shot.
/// A miss reloads the level for another shot until the attempts are used.
/// </summary>
public class GameController : MonoBehaviour
{
	/// <summary>
	/// Awake sets this to the newest instance, and the static Result works through it.
	/// </summary>
	public static GameController golfController;
	public static bool environment;
	public static bool canRestart;
	public static string hitResult;
	public static string hitTarget;
	public static Target _hitTarget;

	public Text _coinsCount;
	public Image _aim;
	public GameObject _tapReminder;
	public GameObject _resultWindow;
	public Image _resultBack;
	public GameObject[] _stars;

	/// <summary>
	/// Misses on this level. Static, so they survive the reload for another shot; a level entered
	/// any other way starts again from none.
	/// </summary>
	static int misses;
	static bool retry;
	/// <summary>
	/// An instance field, so it starts false on every load. It lets Result act only once per shot.
	/// </summary>
	bool reported;

	private void Awake()
	{
		golfController = this;
		environment = true;
		// Static fields outlive a scene load, so each one is cleared here for the new shot.
		hitResult = null;
		canRestart = false;
		ReactToBall.haveBodyCollision = false;
		CameraFollow.canFollow = true;
		// retry is true only when Miss scheduled this reload, so the miss count carries over. It
		// is cleared at once, so entering the level any other way starts from zero.
		if (!retry)
		{
			misses = 0;
		}
		retry = false;
	}

	private void Start()
	{
		_coinsCount.text = GameData.TotalCoins.ToString();
	}

	public void Play()
	{
		GameData.PlaySound(Settings.MySettings._click);
		// The enum value minus one indexes the three aim sprites.
		_aim.sprite = Settings.MySettings._golfAims[(int)_hitTarget - 1];
		_aim.enabled = true;
		_tapReminder.SetActive(true);
		canRestart = true;
		SelectDir.selectDirection = true;
	}

	private IEnumerator HideReminder()
	{
		yield return new WaitForSeconds(Settings.MySettings._remindDelay);
		_tapReminder.SetActive(false);
	}

	public void CollectCoin(GameObject coin)
	{
		GameData.TotalCoins++;
		GameData.PlaySound(Settings.MySettings._coinCollected);
		_coinsCount.text = GameData.TotalCoins.ToString();
	}

	public static void Result()
	{
		canRestart = false;
		// A second call to Result on the same instance does nothing.
		if (golfController.reported)
		{
			return;
		}
		golfController.reported = true;
		if (hitResult == hitTarget)
		{
			golfController.Win();
		}
		else
		{
			golfController.Miss();
		}
	}

	private void Win()
	{
		// If _maxAttempts is 3, a win after one miss gives 2 stars, and with the Assets rewards it
		// pays _golf_rewards[1], which is 10 coins.
		int stars = Settings.MySettings._maxAttempts - misses;
		int level = SceneManager.GetActiveScene().buildIndex - GameData.gameData.levelShift;
		// Keeps the best star count ever reached on this level.
		GameData.gameData.StarsResult[level] = Mathf.Max(GameData.gameData.StarsResult[level], stars);
		// Progress advances only when the furthest unlocked level is won, not on replays of
		// earlier levels.
		if (GameData.Progress == level)
		{
			GameData.Progress = level + 1;
		}
		GameData.TotalCoins += Settings.MySettings._golf_rewards[stars - 1];
		_coinsCount.text = GameData.TotalCoins.ToString();
		if (misses == 0)
		{
			GameData.gameData.LikeAPro();
		}
		// Saved before the delayed display, so the result is stored even if the scene is left
		// during the wait.
		GameData.gameData.Save();
		print("win with " + stars + " stars");
		StartCoroutine(ShowWin(stars));
	}

	private IEnumerator ShowWin(int stars)
	{
		yield return new WaitForSeconds(Settings.MySettings._invokeLoseWinTimeG);
		ShowResult(Settings.MySettings._winWindow, Settings.MySettings._winRound);
		for (int i = 0; i < stars; i++)
		{
			yield return new WaitForSeconds(Settings.MySettings._starActivationDelay);
			_stars[i].SetActive(true);
		}
	}

	private void Miss()
	{
		misses++;
		print("miss " + misses + " of " + Settings.MySettings._maxAttempts);
		if (misses < Settings.MySettings._maxAttempts)
		{
			retry = true;
			// Invoke finds Restart and ShowLose by name, so renaming either method breaks these
			// calls without a compile error.
			Invoke("Restart", Settings.MySettings._invokeLoseWinTimeG);
		}
		else
		{
			Invoke("ShowLose", Settings.MySettings._invokeLoseWinTimeG);
		}
	}

	private void Restart()
	{
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}

	private void ShowLose()
	{
		ShowResult(Settings.MySettings._loseWindow, Settings.MySettings._loseRound);
	}

	private void ShowResult(Sprite back, AudioClip sound)
	{
		_resultBack.sprite = back;
		_resultWindow.SetActive(true);
		GameData.PlaySound(sound);
	}

	private void OnDisable()
	{
		// Cleared whenever the controller is disabled, which includes when its object is
		// destroyed.
		environment = false;
	}
}
