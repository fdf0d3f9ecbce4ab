using UnityEngine;
using System.Collections.Generic;
using System.IO;

[System.Serializable]
class PlayerData {
	public int totalCoins;
	public int _totalPotatos;
	public int progress;
	public int rmGamesPlayed;
	public int lastUnlocked;
	public List<int> starsResult = new List<int>();
	public List<bool> coinStatus = new List<bool>();

	public int _jetPack;
	public int _cannonForce;
	public int _engineForce;

	public List<string> _openedItemsBody = new List<string>();
	public string _lastBodyItem = null;

	public List<string> _openedItemsHead = new List<string>();
	public string _lastHeadItem = null;
}




public class GameData : MonoBehaviour {


	public Settings _settings;
	private string path;
	public string androidDataPath;
	public static GameData gameData;

	static int _totalCoins;
	public static int _totalPotatos;
	static int _progress;
	public static int _lastUnlocked;
	public static int _jetPack;
	public static int _cannonForce;
	public static int _engineForce;
	public static int _rmGamesPlayed;
	public string _lastBodyItem;
	public string _lastHeadItem;
	public List<int> _starsResult = new List<int>();
	public List<string> _openedItemsBody = new List<string> ();
	public List<string> _openedItemsHead = new List<string> ();

	private PlayerData data;

	public static int TotalCoins{
		get { return _totalCoins;}
		set { 
			_totalCoins = value;
			if (_totalCoins > 99) {
				gameData.HaveHundredCoins ();
			}
			if (_totalCoins > 499) {
				gameData.GreedyAsDragon ();
			}
		}
	}

	public static int Progress {
		get { return _progress;}
		set {
			_progress = value;
			
			if (_progress > 0) {
				gameData.ProgressMoreThanOne ();
			}
			if (_progress >= 15) {
				gameData.NaturalBornGolfist ();
			}
		}
	}

	public List<int> StarsResult {
		get{return _starsResult;}
		set{ _starsResult = value;}
	}
	public readonly int levelShift = 1;

	public static int adCounter = 0;

	public static AudioSource _ostSource;
	public static bool soundOn = true;


	public bool chitMode = false;

	public int openedLevels;
	public int chitpotatos;
	public int chitcoins;
	public string chitHeadID;
	public string chitBodyID;


	void Awake(){

		if (gameData == null) {  //if not, set instance to this
			gameData = this; 
			
			_ostSource = GetComponent<AudioSource> ();
			print ("at this point");
			#if UNITY_ANDROID
			GooglePlayGames.PlayGamesPlatform.Activate ();
			Social.localUser.Authenticate ((bool success) => {
			});
			#endif
		} else if (gameData != this) {
			Destroy (gameObject); 
		}

		DontDestroyOnLoad (gameObject);

		path = Application.persistentDataPath;

	}

	void Start (){
		Load ();
	}

	public void Save(){
		PlayerData data = new PlayerData ();
		data.progress = _progress;
		data.totalCoins = _totalCoins;
		data._totalPotatos = _totalPotatos;
		data.starsResult = _starsResult;
		data.lastUnlocked = _lastUnlocked;
		data._cannonForce = _cannonForce;
		data._jetPack = _jetPack;
		data._engineForce = _engineForce;
		data._openedItemsBody = _openedItemsBody;
		data._lastBodyItem = _lastBodyItem;
		data._openedItemsHead = _openedItemsHead;
		data._lastHeadItem = _lastHeadItem;
		data.rmGamesPlayed = _rmGamesPlayed;
		
		File.WriteAllText (path + "/IdioticGolfData.dat", JsonUtility.ToJson (data));
	}

	public void Load(){

		if (File.Exists (path + "/IdioticGolfData.dat")) {
			
			print ("loading from file");

			try{
				data = JsonUtility.FromJson<PlayerData> (File.ReadAllText (path + "/IdioticGolfData.dat"));
			} catch{
				print ("deserealization failed");
				data = new PlayerData();
			}
			if (data == null) {
				data = new PlayerData ();
			}

			_totalCoins = data.totalCoins;

			try{
				_totalPotatos = data._totalPotatos;
			} catch {
				_totalPotatos = 0;
			}

			if (data.starsResult.Count > 0) {
				if (data.starsResult.Count < _starsResult.Count) {
					print ("less");
					int diff = _starsResult.Count - data.starsResult.Count;
					for (int i = 0; i < diff; ++i) {
						data.starsResult.Add (0);
					}
				}
				_starsResult = data.starsResult;
			}
			_progress = data.progress;
			_lastUnlocked = data.lastUnlocked;
			_cannonForce = data._cannonForce;
			_jetPack = data._jetPack;
			_engineForce = data._engineForce;
			_openedItemsBody = data._openedItemsBody;
			_lastBodyItem = data._lastBodyItem;
			_openedItemsHead = data._openedItemsHead;
			_lastHeadItem = data._lastHeadItem;
			_rmGamesPlayed = data.rmGamesPlayed;
		}

		if (chitMode) {
			_progress = openedLevels;
			_totalCoins = chitcoins;
			_totalPotatos = chitpotatos;
			_lastHeadItem = chitHeadID;
			_lastBodyItem = chitBodyID;
		}
	}

	public void Clear(){
		File.Delete (path + "/IdioticGolfData.dat");
	}

	public void LotteryWinner(){
		#if UNITY_ANDROID
		if (Social.localUser.authenticated) {
			Social.ReportProgress ("ACHIEVEMENT_ID_LOTTERY_WINNER", 100.0f, (bool success) => {
			});
		}
		#endif
	}

	public void Sniper(){
		#if UNITY_ANDROID
		if (Social.localUser.authenticated) {
			Social.ReportProgress ("ACHIEVEMENT_ID_SNIPER", 100.0f, (bool success) => {
			});
		}
		#endif
	}

	public void LikeAPro(){
		#if UNITY_ANDROID
		if (Social.localUser.authenticated) {
			Social.ReportProgress ("ACHIEVEMENT_ID_LIKE_A_PRO", 100.0f, (bool success) => {
			});
		}
		#endif
	}

	void ProgressMoreThanOne(){
		#if UNITY_ANDROID
		if (Social.localUser.authenticated) {
			Social.ReportProgress ("ACHIEVEMENT_ID_FIRST_PROGRESS", 100.0f, (bool success) => {
			});
		}
		#endif
	}

	void HaveHundredCoins(){
		#if UNITY_ANDROID
		if (Social.localUser.authenticated) {
			Social.ReportProgress ("ACHIEVEMENT_ID_HUNDRED_COINS", 100.0f, (bool success) => {
			});
		}
		#endif
	}

	void GreedyAsDragon(){
		#if UNITY_ANDROID
		if (Social.localUser.authenticated) {
			Social.ReportProgress ("ACHIEVEMENT_ID_GREEDY_AS_DRAGON", 100.0f, (bool success) => {
			});
		}
		#endif
	}

	void NaturalBornGolfist(){
		#if UNITY_ANDROID
		if (Social.localUser.authenticated) {
			Social.ReportProgress ("ACHIEVEMENT_ID_NATURAL_BORN_GOLFIST", 100.0f, (bool success) => {
			});
		}
		#endif
	}

	public static bool CanBuyCoins(int price){
		if (_totalCoins >= price) {
			return true;
		}
		return false;
	}

	public static bool CanBuyPotatos(int price){
		if (_totalPotatos >= price) {
			return true;
		}
		return false;
	}

	public static void ChangeOST(AudioClip clip, float delay = 0f){
		print ("call");
		_ostSource.clip = clip;
		_ostSource.PlayDelayed (delay);
	}

	public static void PlaySound(AudioClip clip){		
		_ostSource.PlayOneShot (clip);
	}

	public static void PlaySound(AudioClip clip, float scale){		
		_ostSource.PlayOneShot (clip, scale);
	}
}
