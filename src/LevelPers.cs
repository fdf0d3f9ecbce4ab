/*
 * Drives the level-select screen: zone unlocking, rocket upgrades, random clothing items and fuel
 * purchases, with coin and potato totals on screen. Awake publishes the instance and binds
 * ChangePotatosCount to the static potatoCountChange delegate, which other components invoke to
 * add potatoes; OnDisable unbinds it. Start sets the zone states, fills each upgrade row and its
 * name lookup, and starts the blinking stroke. Purchases go through BuyForCoins or BuyForPotatos,
 * which deduct the price, refresh the text, play a sound and save GameData.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System.Linq;

public class LevelPers : MonoBehaviour {
	public static LevelPers levelPers;
	public List<GameObject> zones;
	public Text _coins;
	public Text _potatos;
	public Upgrades _upgrades;

	public GameObject _flyButton;
	public GameObject _fuelButton;
	public GameObject _flyStroke;
	public Text _fuelPriceText;

	public Image _fuelFill;
	public Sprite _fuelEnabled;
	public Sprite _buyPotatoBased;
	/// <summary>
	/// Set once the fuel bar starts filling, so further FuelButton presses return at once. It is
	/// not reset here, so the fuel fills at most once per instance.
	/// </summary>
	bool fuelInPogress;



	/// <summary>
	/// One upgrade row: its bar segments, its level and price texts and its button. These are
	/// backed by an Upgrades asset whose _uPValues and _upPrice arrays are indexed by level.
	/// </summary>
	[System.Serializable]
	public class RocketManUpgrades{
		public string _upgradeName;
		public List<Image> fillParts;
		public Upgrades _myUpgrades;
		public Text _textLevel;
		public Text _nextLevelPrice;
		public Image _upgradeButtonImg;
		public Button _upgradeButton;
		public string _property;

		/// <summary>
		/// Lights segments below the level: with 5 parts and value 2, parts 0 and 1 are enabled.
		/// The label shows _uPValues[value] and the price shows _upPrice[value + 1], the cost of
		/// the next level.
		/// </summary>
		public void SetFillValue(int value)
		{
			value = Mathf.Clamp (value, 0, fillParts.Count);
			for (int i = 0; i < fillParts.Count; i++) {
				fillParts[i].enabled = value > i ? true : false;
			}
			_textLevel.text  =  _property + " " + _myUpgrades._uPValues[value].ToString();
			// When no next price exists the index throws, and the catch marks the row complete:
			// the button is disabled, the price is hidden and the complete sprite is shown.
			try{
				_nextLevelPrice.text = _myUpgrades._upPrice[value + 1].ToString ();
			}
			catch{
				_upgradeButton.enabled = false;
				_nextLevelPrice.enabled = false;
				_upgradeButtonImg.sprite = Settings.MySettings._upgradeComplete;
			}
		}
	}


	/// <summary>
	/// Filled in Start from each row's _upgradeName. The Upgrade methods find rows here by the id
	/// passed from the button.
	/// </summary>
	Dictionary<string,RocketManUpgrades> upgradesMap = new Dictionary<string, RocketManUpgrades>();
	public RocketManUpgrades[] rocketManUpgrades;


	void Awake()
	{
		levelPers = this;
		potatoCountChange += ChangePotatosCount;
	}

	// Use this for initialization
	void Start () {
		SetState ();
		_coins.text = GameData.TotalCoins.ToString();
		_potatos.text = GameData._totalPotatos.ToString ();
		// Positions pair with rocketManUpgrades: row 0 gets the jet pack level, row 1 the cannon
		// level, row 2 the engine level.
		int[] upgrades = new int[] {GameData._jetPack,GameData._cannonForce,GameData._engineForce};
		for (int i = 0; i < rocketManUpgrades.Length; i++) {
			rocketManUpgrades[i].SetFillValue(upgrades[i]);
			upgradesMap.Add (rocketManUpgrades[i]._upgradeName,rocketManUpgrades[i]);
		}
		// The flight price is the jet pack level times the multiplier: level 2 with a multiplier
		// of 50 costs 100.
		_fuelPriceText.text = (GameData._jetPack * Settings.MySettings._flightPriceMult).ToString ();
		_flyButton.SetActive (false);
		_fuelButton.SetActive (true);
		// Toggles the fly stroke every _strokeBlinkingPeriod seconds until FuelButton cancels it.
		InvokeRepeating ("StrokeBlinking",0,Settings.MySettings._strokeBlinkingPeriod);
		CheckForAvialableItems ();
	}
	public void UpgradeJet(string upgradeId)
	{
		RocketManUpgrades upgr = null;
		if (upgradesMap.TryGetValue (upgradeId, out upgr)) {
			// The price is read at the current level + 1, the level being bought, before the level
			// is raised.
			if (!GameData.CanBuyPotatos (upgr._myUpgrades._upPrice [GameData._jetPack + 1])) {
				GameData.PlaySound (Settings.MySettings._notEnoughPotatos);
				PopUpSystem._popUpSystem.CallDialog ("Not Enough Potatos");
				return;
			}
			BuyForPotatos (upgr._myUpgrades._upPrice [GameData._jetPack + 1]);
			GameData._jetPack++;
			// The clamp keeps the level a valid _uPValues index for SetFillValue.
			GameData._jetPack = Mathf.Clamp (GameData._jetPack, 0, upgr._myUpgrades._uPValues.Length - 1);
			_fuelPriceText.text = (GameData._jetPack * Settings.MySettings._flightPriceMult).ToString ();
			upgr.SetFillValue(GameData._jetPack);
		}
	}
	/// <summary>
	/// Same flow as UpgradeJet but on _cannonForce. The fuel price is left alone because it depends
	/// only on the jet pack level.
	/// </summary>
	public void UpgradeCannon(string upgradeId){
		RocketManUpgrades upgr = null;
		if (upgradesMap.TryGetValue (upgradeId, out upgr)) {
			if (!GameData.CanBuyPotatos (upgr._myUpgrades._upPrice [GameData._cannonForce + 1])) {
				GameData.PlaySound (Settings.MySettings._notEnoughPotatos);
				PopUpSystem._popUpSystem.CallDialog ("Not Enough Potatos");
				return;
			}
			BuyForPotatos (upgr._myUpgrades._upPrice [GameData._cannonForce + 1]);
			GameData._cannonForce++;
			GameData._cannonForce = Mathf.Clamp (GameData._cannonForce, 0, upgr._myUpgrades._uPValues.Length - 1);
			upgr.SetFillValue(GameData._cannonForce);
		}
	}
	/// <summary>
	/// Same flow as UpgradeJet but on _engineForce.
	/// </summary>
	public void UpgradeControl(string upgradeId)
	{
		RocketManUpgrades upgr = null;
		if (upgradesMap.TryGetValue (upgradeId, out upgr)) {
			if (!GameData.CanBuyPotatos (upgr._myUpgrades._upPrice [GameData._engineForce + 1])) {
				GameData.PlaySound (Settings.MySettings._notEnoughPotatos);
				PopUpSystem._popUpSystem.CallDialog ("Not Enough Potatos");
				return;
			}
			BuyForPotatos (upgr._myUpgrades._upPrice [GameData._engineForce + 1]);
			GameData._engineForce++;
			GameData._engineForce = Mathf.Clamp (GameData._engineForce, 0, upgr._myUpgrades._uPValues.Length - 1);
			upgr.SetFillValue(GameData._engineForce);
		}
	}
	/// <summary>
	/// Locked items that are not available from start. Both CheckForAvialableItems and BuyNewItem
	/// rebuild this list.
	/// </summary>
	List<ClothItem> avialItems = new List<ClothItem>();
	/// <summary>
	/// While any locked item remains, the random-item button is enabled and shows its price.
	/// Otherwise it is disabled and shows the complete sprite.
	/// </summary>
	public void CheckForAvialableItems()
	{
		avialItems.Clear ();
		avialItems.AddRange (Settings.MySettings._headCollection._itemCollection.Where (f => !f._avialableFromStart && !GameData.gameData._openedItemsHead.Contains (f._id)));
		avialItems.AddRange (Settings.MySettings._bodyCollection._itemCollection.Where (f => !f._avialableFromStart && !GameData.gameData._openedItemsBody.Contains (f._id)));
		print ("avialable Items " + avialItems.Count);
		if (avialItems.Count > 0) {
			_buyRandomItemButton.enabled = true;
			_buyRandomItemImg.sprite = _buyPotatoBased;
			_littlePotatoImg.SetActive (true);
			_buyRandomText.text = Settings.MySettings._randomItemPrice.ToString ();
		} else {
			_buyRandomItemButton.enabled = false;
			_buyRandomItemImg.sprite = Settings.MySettings._upgradeComplete;
			_littlePotatoImg.SetActive (false);
		}
	}

	public Image _buyRandomItemImg;
	public Image _newItemImg;
	public GameObject _littlePotatoImg;
	public Text _buyRandomText;
	public Button _buyRandomItemButton;
	public GameObject _newItemObj;
	public void BuyNewItem()
	{
		// The list is rebuilt right before the draw, so an already opened item cannot be picked
		// again.
		if (GameData.CanBuyPotatos (Settings.MySettings._randomItemPrice)) {
			avialItems.Clear ();
			avialItems.AddRange (Settings.MySettings._headCollection._itemCollection.Where (f => !f._avialableFromStart && !GameData.gameData._openedItemsHead.Contains (f._id)));
			avialItems.AddRange (Settings.MySettings._bodyCollection._itemCollection.Where (f => !f._avialableFromStart && !GameData.gameData._openedItemsBody.Contains (f._id)));
			// Random.Range with ints excludes the upper bound, so the index stays below
			// avialItems.Count.
			ClothItem item = avialItems [Random.Range (0, avialItems.Count)];
			// The body collection is checked first, and the id goes into the opened list of
			// whichever collection holds the item.
			if (Settings.MySettings._bodyCollection._itemCollection.Contains (item)) {
				GameData.gameData._openedItemsBody.Add (item._id);
			} else if (Settings.MySettings._headCollection._itemCollection.Contains (item)) {
				GameData.gameData._openedItemsHead.Add (item._id);
			}
			BuyForPotatos (Settings.MySettings._randomItemPrice);
			_newItemImg.sprite = item._viewSprite;
			_newItemObj.SetActive (true);
			GameData.PlaySound (Settings.MySettings._newItem);
			// Refreshes the button, so it switches to the complete state after the last item is
			// bought.
			CheckForAvialableItems ();

		} else {
			GameData.PlaySound (Settings.MySettings._notEnoughPotatos);
			PopUpSystem._popUpSystem.CallDialog ("Not Enough Potatos");
		}
	}

	public void RocketMan()
	{
		GameData.PlaySound (Settings.MySettings._click);
		SceneManager.LoadScene ("RocketMan");
	}

	public void FuelButton()
	{
		if (fuelInPogress) {
			return;
		}
		// Stops the StrokeBlinking repeat and hides the stroke, even when the purchase then fails.
		CancelInvoke ();
		_flyStroke.SetActive (false);
		// Same price as shown in _fuelPriceText: jet pack level times _flightPriceMult.
		if (GameData.CanBuyCoins (GameData._jetPack * Settings.MySettings._flightPriceMult)) {
			BuyForCoins (GameData._jetPack * Settings.MySettings._flightPriceMult);
			StartCoroutine (FuelFill ());
		} else {
			GameData.PlaySound (Settings.MySettings._notEnoughCoins);
			PopUpSystem._popUpSystem.CallDialog ("Not Enough Money");
		}
	}
	IEnumerator FuelFill()
	{
		fuelInPogress = true;
		// fillAmount rises by frame time, so filling from empty takes about one second. After that
		// the fly button replaces the fuel button.
		while (_fuelFill.fillAmount < 1) {
			_fuelFill.fillAmount += Time.deltaTime;
			yield return new WaitForEndOfFrame ();
		}
		_flyButton.SetActive (true);
		_fuelButton.SetActive (false);
	}

	/// <summary>
	/// Has no balance check of its own; each caller checks CanBuyCoins first.
	/// </summary>
	void BuyForCoins(int price)
	{
		GameData.TotalCoins -= price;
		_coins.text = GameData.TotalCoins.ToString();
		GameData.PlaySound (Settings.MySettings._unlockLevel);
		GameData.gameData.Save ();
	}
	void BuyForPotatos(int price)
	{
		GameData._totalPotatos -= price;
		_potatos.text = GameData._totalPotatos.ToString ();
		GameData.PlaySound (Settings.MySettings._buyClothes);
		GameData.gameData.Save ();
	}

	/// <summary>
	/// Static hook for adding potatoes from other screens' components; Awake binds it to this
	/// instance.
	/// </summary>
	public delegate void PotatoCountChange(int val);
	public static PotatoCountChange potatoCountChange;

	void ChangePotatosCount(int count)
	{
		GameData._totalPotatos += count;
		_potatos.text = GameData._totalPotatos.ToString ();
		GameData.gameData.Save ();
	}

	/// <summary>
	/// Numbers every zone and shows its stars, then opens or masks zones by Progress. Progress 0 or
	/// less opens only zone 0. Progress within range opens zones 0..Progress and locks the rest.
	/// Past the last zone, all zones open.
	/// </summary>
	void SetState()
	{
		for (int i = 0; i < zones.Count; i++) {
			zones[i].GetComponentInChildren<Text>().text = (i + 1).ToString();
			// _starsResult needs at least one entry per zone.
			zones[i].GetComponent<LevelComponents>().SetStars(GameData.gameData._starsResult[i]);
		}
		if (GameData.Progress <= 0) {
			print ("case1");
			for (int j = 0; j < zones.Count; j++) {
				zones [j].GetComponentInChildren<LevelComponents> ().mask.enabled = true;
				zones [j].GetComponent<Button> ().enabled = false;
				zones [j].GetComponentInChildren<LevelComponents>().Coins.SetActive (false);
			}
			zones [0].GetComponent<LevelComponents> ().mask.enabled = false;
			zones [0].GetComponent<Button> ().enabled = true;
			zones [0].GetComponentInChildren<LevelComponents> ().Coins.SetActive (false);
		} else if (GameData.Progress <= zones.Count - 1) {
			for (int i = 0; i <= GameData.Progress; i++) {
				zones [i].GetComponent<LevelComponents> ().mask.enabled = false;
				zones [i].GetComponent<Button> ().enabled = true;
				zones[i].GetComponentInChildren<LevelComponents>().Coins.SetActive (false);
			}
			for (int i = GameData.Progress + 1; i < zones.Count; i++) {
				zones [i].GetComponent<LevelComponents> ().mask.enabled = true;
				zones [i].GetComponent<Button> ().enabled = false;
				zones[i].GetComponentInChildren<LevelComponents>().Coins.SetActive (false);
			}
			// The zone at Progress is playable only if it was bought, that is, when _lastUnlocked
			// equals Progress. Otherwise it is unmasked but unclickable and shows its coin price.
			// For example, with Progress 3 and _lastUnlocked 2, zone 3 shows _levelPrices[3].
			if (GameData._lastUnlocked == GameData.Progress) {
				zones [GameData.Progress].GetComponent<LevelComponents> ().mask.enabled = false;
				zones [GameData.Progress].GetComponent<Button> ().enabled = true;
				zones[GameData.Progress].GetComponentInChildren<LevelComponents>().Coins.SetActive (false);
			} else {
				zones [GameData.Progress].GetComponent<LevelComponents> ().mask.enabled = false;
				zones [GameData.Progress].GetComponent<Button> ().enabled = false;
				zones[GameData.Progress].GetComponentInChildren<LevelComponents>().Coins.SetActive (true);
				zones[GameData.Progress].GetComponent<LevelComponents>()._priceText.text = Settings.MySettings._levelPrices[GameData.Progress].ToString();
			}
		} else {
			for (int i = 0; i < zones.Count; i++) {
				zones[i].GetComponent<LevelComponents>().mask.enabled = false;
				zones[i].GetComponent<Button>().enabled = true;
				zones[i].GetComponentInChildren<LevelComponents>().Coins.SetActive (false);
			}
		}
	}

	public void UnlockLevel(GameObject lvl)
	{
		// The tapped zone's list index selects its price in _levelPrices.
		int index = zones.IndexOf (lvl);
		int pice = Settings.MySettings._levelPrices [index];
		if (GameData.CanBuyCoins (pice)) {
			zones[index].GetComponent<LevelComponents>().mask.enabled = false;
			zones[index].GetComponent<Button>().enabled = true;
			zones[index].GetComponentInChildren<LevelComponents>().Coins.SetActive (false);
			// Recording Progress here lets SetState keep this zone open on the next load.
			GameData._lastUnlocked = GameData.Progress;
			BuyForCoins (pice);
		} 
		else {
			GameData.PlaySound (Settings.MySettings._notEnoughCoins);
			PopUpSystem._popUpSystem.CallDialog ("Not Enough Money");
		}
	}

	public void SelectLevel(int level)
	{
		GameData.PlaySound (Settings.MySettings._click);
		SceneManager.LoadScene (level);
	}
	/// <summary>
	/// Called by name through InvokeRepeating from Start.
	/// </summary>
	void StrokeBlinking()
	{
		_flyStroke.SetActive (!_flyStroke.activeSelf);
	}

	void OnDisable()
	{
		// Unbinds the handler so the static delegate stops calling into this screen once it is
		// disabled.
		potatoCountChange -= ChangePotatosCount;
	}
}
