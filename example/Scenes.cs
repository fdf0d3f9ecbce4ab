/*
 * Builds each scene's objects in code. Boot clears the host, makes the shared assets and registers
 * one builder per build index with Host. Builders create objects with Obj, attach components with
 * Add and fill their fields in setters that run at once, so a field set in one Add can be read by
 * a later Add in the same builder. The names given here are the names commands use to find
 * objects. Every builder starts with Common, so each scene holds a GameData keeper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds each scene's objects and wires their fields, as the scene files would.
/// Build index 0 is the menu "Start", 1 to 3 the golf levels, 4 the cannon round "RocketMan".
/// </summary>
public static class Scenes {

	public static void Boot()
	{
		// Host.Reset comes first and Assets.Make second, so the assets are made fresh after the
		// host is cleared and before any scene is registered.
		Host.Reset();
		Assets.Make();
		Host.RegisterScene(0, "Start", Menu);
		// Build indexes 1, 2 and 3 share the Golf builder, under the names Level1 to Level3.
		for (int i = 1; i <= 3; i++) Host.RegisterScene(i, "Level" + i, Golf);
		Host.RegisterScene(4, "RocketMan", RocketMan);
	}

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true, string tag = null)
	{
		GameObject go = new GameObject(name);
		// With worldPositionStays false the child keeps its local values, so the position set next
		// is relative to the parent, or to the world when there is no parent.
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, 0);
		if (tag != null) go.tag = tag;
		// Active state is set last, after the name, parent, position and tag.
		go.SetActive(active);
		return go;
	}

	static T Add<T>(GameObject go, Action<T> set = null) where T : Component
	{
		T c = go.AddComponent<T>();
		// The setter runs right after the component is added. The component is returned, so
		// builders can nest Add calls inside other setters.
		set?.Invoke(c);
		return c;
	}

	static Text Label(string name, GameObject parent, string text = "", bool active = true)
	{
		return Add<Text>(Obj(name, parent, active: active), t => t.text = text);
	}

	static Image Picture(string name, GameObject parent, string sprite, bool enabled = true, bool active = true)
	{
		// enabled false hides the picture but keeps its object active. The golf Aim starts this
		// way, and Play turns it on.
		return Add<Image>(Obj(name, parent, active: active), i => { i.sprite = Assets.Sprite(sprite); i.enabled = enabled; });
	}

	static SpriteRenderer Renderer(GameObject go, string sprite)
	{
		return Add<SpriteRenderer>(go, r => r.sprite = Assets.Sprite(sprite));
	}

	static Rigidbody2D Body(GameObject go, float gravityScale = 1)
	{
		// Every body gets a circle collider. A gravityScale of 0, used for the character parts,
		// box, gear, bomb and airships, means the body does not fall under gravity.
		Add<CircleCollider2D>(go);
		return Add<Rigidbody2D>(go, b => b.gravityScale = gravityScale);
	}

	/// <summary>The game's data keeper, in every scene as its prefab would be; the first one stays.</summary>
	static void Common()
	{
		GameObject data = Obj("GameData");
		Add<AudioSource>(data);
		// One zero per golf level, for the star results.
		Add<GameData>(data, g => { g._settings = Assets.settings; g._starsResult = new List<int> { 0, 0, 0 }; });
	}

	static GameObject Camera()
	{
		// Tagged MainCamera and raised one unit.
		GameObject cam = Obj("Main Camera", y: 1, tag: "MainCamera");
		Add<Camera>(cam);
		return cam;
	}

	static PopUpSystem PopUp()
	{
		GameObject popUp = Obj("PopUp");
		// The dialog starts inactive. Its message label is a child, so the two show and hide
		// together.
		GameObject dialog = Picture("Dialog", popUp, "dialog", active: false).gameObject;
		return Add<PopUpSystem>(popUp, p => { p._dialog = dialog; p._message = Label("DialogText", dialog); });
	}

	static void Menu()
	{
		Common();
		Camera();
		PopUp();
		// Currency starts hidden. Its Coins and Potatos labels go to LevelPers, and the object
		// itself goes to StartManager.
		GameObject currency = Obj("Currency", active: false);
		Text coins = Label("Coins", currency);
		Text potatos = Label("Potatos", currency);
		GameObject window = Obj("LevelWindow");
		GameObject golfPanel = Obj("GolfPanel", window);
		GameObject rocketPanel = Obj("RocketPanel", window);
		// Three zones in level order, Level1Zone to Level3Zone, all under the golf panel.
		List<GameObject> zones = Enumerable.Range(1, 3).Select(i => Zone(i, golfPanel)).ToList();
		GameObject custom = Obj("CustomWindow", active: false);
		Picker("Head", ItemCollectionType.head, custom);
		Picker("Body", ItemCollectionType.body, custom);
		GameObject newItem = Obj("NewItem", active: false);
		// Starts as fully transparent white.
		Image newItemImg = Add<Image>(newItem, i => i.color = new Color(1, 1, 1, 0));
		Add<NewItemFadeOut>(newItem);
		GameObject buyItem = Obj("BuyItem", rocketPanel);
		Add<LevelPers>(Obj("LevelPers"), p => {
			p.zones = zones;
			p._coins = coins;
			p._potatos = potatos;
			// The order is jet, cannon, control, and each row uses its own upgrade table from
			// Assets.
			p.rocketManUpgrades = new[] {
				Upgrade("jet", "Fuel", Assets.jetUpgrades, rocketPanel),
				Upgrade("cannon", "Force", Assets.cannonUpgrades, rocketPanel),
				Upgrade("control", "Control", Assets.controlUpgrades, rocketPanel) };
			p._fuelButton = Picture("FuelButton", rocketPanel, "buy_fuel").gameObject;
			p._flyButton = Picture("FlyButton", rocketPanel, "fly").gameObject;
			p._flyStroke = Picture("FlyStroke", rocketPanel, "fly_stroke").gameObject;
			p._fuelPriceText = Label("FuelPrice", rocketPanel);
			p._fuelFill = Picture("FuelFill", rocketPanel, "fuel");
			// The fuel fill starts empty.
			p._fuelFill.fillAmount = 0;
			p._fuelEnabled = Assets.Sprite("fuel_enabled");
			p._buyPotatoBased = Assets.Sprite("buy_for_potatos");
			// The Image and the Button sit on the same BuyItem object.
			p._buyRandomItemImg = Add<Image>(buyItem);
			p._buyRandomItemButton = Add<Button>(buyItem);
			p._buyRandomText = Label("BuyItemPrice", buyItem);
			p._littlePotatoImg = Picture("LittlePotato", buyItem, "potato_icon").gameObject;
			p._newItemImg = newItemImg;
			p._newItemObj = newItem;
		});
		GameObject sound = Obj("SoundButton");
		Add<Image>(sound, i => i.sprite = Assets.Sprite("sound_on"));
		Add<StartManager>(Obj("StartManager"), m => {
			m.SoundOn = Assets.Sprite("sound_on");
			m._SoundOnPressed = Assets.Sprite("sound_on_pressed");
			m.SoundOff = Assets.Sprite("sound_off");
			m._SoundOffPressed = Assets.Sprite("sound_off_pressed");
			// The sound Button is added here, on the object that already carries the sound_on
			// image.
			m.Sound = Add<Button>(sound);
			m._customWindow = custom;
			m._levelWindow = window;
			m._currency = currency;
			// The golf tab is selected first. Each tab switches exactly one panel.
			m._golfTab = Tab("GolfTab", window, golfPanel, true);
			m._rocketTab = Tab("RocketTab", window, rocketPanel, false);
		});
		GameObject share = Obj("ShareButton", y: -200);
		Add<Image>(share, i => i.sprite = Assets.Sprite("share"));
		GameObject bonus = Obj("BonusPotato", share);
		Add<Image>(bonus, i => i.sprite = Assets.Sprite("potato_icon"));
		Add<Share>(share, s => {
			s._subject = "My golf shot";
			s._text = "Look how far my potato flew!";
			// The three points sit at the origin, 90 units up and 160 units to the right.
			s._p0 = Obj("SharePoint0", x: 0, y: 0);
			s._p1 = Obj("SharePoint1", x: 0, y: 90);
			s._p2 = Obj("SharePoint2", x: 160, y: 0);
			s._bonusPotato = Add<BonusPotatoFly>(bonus, b => {
				// Each cast requires that transform to be a RectTransform; otherwise it throws.
				b._selfRect = (RectTransform)bonus.transform;
				b._shareButtonRect = (RectTransform)share.transform;
				b._potatosCountRect = (RectTransform)potatos.transform;
			});
		});
	}

	static GameObject Zone(int number, GameObject parent)
	{
		// For number 2 this makes Level2Zone, Level2Number, Level2Price, Level2PriceText,
		// Level2Lock and Level2Star1 to Level2Star3.
		GameObject zone = Obj("Level" + number + "Zone", parent);
		Add<Image>(zone, i => i.sprite = Assets.Sprite("level_zone"));
		Add<Button>(zone);
		Label("Level" + number + "Number", zone);
		GameObject price = Obj("Level" + number + "Price", zone);
		Add<LevelComponents>(zone, c => {
			c.mask = Picture("Level" + number + "Lock", zone, "lock");
			c.Coins = price;
			c._priceText = Label("Level" + number + "PriceText", price);
			c._stars = Enumerable.Range(1, 3).Select(s => Picture("Level" + number + "Star" + s, zone, "star").gameObject).ToArray();
		});
		return zone;
	}

	static LevelPers.RocketManUpgrades Upgrade(string id, string property, Upgrades table, GameObject parent)
	{
		// The button is named id plus Upgrade, as in jetUpgrade. The three fills, the level label
		// and the price label go on the panel, not on the button.
		GameObject button = Obj(id + "Upgrade", parent);
		return new LevelPers.RocketManUpgrades {
			_upgradeName = id,
			_property = property,
			_myUpgrades = table,
			fillParts = Enumerable.Range(1, 3).Select(i => Picture(id + "Fill" + i, parent, "upgrade_fill")).ToList(),
			_textLevel = Label(id + "Level", parent),
			_nextLevelPrice = Label(id + "Price", parent),
			_upgradeButtonImg = Add<Image>(button, i => i.sprite = Assets.Sprite("upgrade")),
			_upgradeButton = Add<Button>(button)
		};
	}

	static Tabs Tab(string name, GameObject parent, GameObject panel, bool first)
	{
		GameObject tab = Obj(name, parent);
		return Add<Tabs>(tab, t => {
			t._selectedSprite = Assets.Sprite("tab_selected");
			t._deselectedSprite = Assets.Sprite("tab");
			t._imageToChangeSprite = Add<Image>(tab);
			t._myObj = new[] { panel };
			t._firstSelected = first;
		});
	}

	static void Picker(string name, ItemCollectionType type, GameObject parent)
	{
		Add<ClothSelection>(Obj(name + "Picker", parent), c => {
			c.itemCollectionType = type;
			// The view, model and show pictures are siblings of the picker under the parent, and
			// all start with the none sprite.
			c._itemView = Picture(name + "View", parent, "none");
			c._replacedimage = Picture(name + "Model", parent, "none");
			c._itemShow = Picture(name + "Show", parent, "none");
		});
	}

	static void Golf()
	{
		Common();
		GameObject cam = Camera();
		Add<ScreenShotMaker>(cam);
		CameraFollow follow = Add<CameraFollow>(cam, f => {
			// The camera is limited to x from -5 to 30, which spans the ball, coins and obstacles
			// placed below.
			f.farLeft = Obj("FarLeft", x: -5).transform;
			f.farRight = Obj("FarRight", x: 30).transform;
			f.minCamHeight = 0;
		});
		Add<BackgroundParallax>(Obj("Parallax"), p => { p.backgrounds = Obj("Backgrounds").transform; p.parallaxScale = .5f; p.smoothing = 2; });
		Add<CloudsSet>(Obj("Clouds"), c => {
			c.objects = Enumerable.Range(1, 3).Select(i => Obj("Cloud" + i)).ToArray();
			c.left = Obj("CloudsLeft", x: -10).transform;
			c.right = Obj("CloudsRight", x: 40).transform;
			c.upperPoint = 4;
			c.lowerPoint = 2;
		});
		Add<Wheel>(Obj("WindWheel"));
		GameObject menu = Obj("MenuButton");
		// The menu, retry and next buttons each get their own source. The clip is the cached one
		// made with length 0.1.
		Add<AudioSource>(menu, a => a.clip = Assets.Clip("click", .1f));
		Add<LevelManager>(menu, m => m.source = menu.GetComponent<AudioSource>());
		GameObject result = Obj("ResultWindow", active: false);
		foreach (string name in new[] { "RetryButton", "NextButton" }) {
			GameObject button = Obj(name, result);
			Add<AudioSource>(button, a => a.clip = Assets.Clip("click", .1f));
			Add<LevelManager>(button, m => m.source = button.GetComponent<AudioSource>());
		}
		Add<GameController>(Obj("GameController"), g => {
			// The coin label and the aim have no parent. The aim image stays disabled until Play.
			g._coinsCount = Label("Coins", null);
			g._aim = Picture("Aim", null, "none", false);
			g._tapReminder = Picture("TapReminder", null, "tap_reminder", active: false).gameObject;
			g._resultWindow = result;
			g._resultBack = Picture("ResultBack", result, "none");
			// Three inactive stars, which ShowWin turns on one by one up to the number earned.
			g._stars = Enumerable.Range(1, 3).Select(i => Picture("Star" + i, result, "star", active: false).gameObject).ToArray();
		});
		GameObject wheel = Obj("MagicWheel");
		Add<MagicWheel>(wheel, w => {
			w.rt = (RectTransform)Picture("WheelDisc", wheel, "magic_wheel").transform;
			w.spinButton = Picture("SpinButton", wheel, "spin").gameObject;
			w.playButton = Picture("PlayButton", wheel, "play", active: false).gameObject;
			w.speed = 720;
			w.minSpeed = 30;
			w.minDecrease = 20;
			w.maxDecrease = 60;
		});
		// The ball is the only body in this scene with gravity, at scale 1.
		GameObject ball = Obj("Ball", x: 0, y: 0, tag: "Ball");
		Body(ball);
		GameObject golfer = Obj("Golfer", x: -1);
		Animator strike = Add<Animator>(golfer);
		// The golfer's Animator is shared: the ball mover gets it, and the BallStarter on the
		// golfer points back at the mover.
		BallMover mover = Add<BallMover>(ball, b => { b.wing = Obj("WindWing").transform; b.anim = strike; });
		Add<BallStarter>(golfer, s => s.ballMover = mover);
		GameObject dirBar = Obj("DirBar", x: 1);
		Renderer(dirBar, "direction_bar");
		Add<ElementFader>(Obj("DirFader", dirBar));
		// The direction and power selectors both steer the same ball mover, and the clicker below
		// gets both selectors.
		SelectDir dir = Add<SelectDir>(Obj("DirArrowHolder", dirBar), d => { d.ball = mover; d.arrow = Obj("DirArrow", dirBar).transform; });
		GameObject powBar = Obj("PowBar", x: 2);
		Renderer(powBar, "power_bar");
		Add<ElementFader>(Obj("PowFader", powBar));
		GameObject marker = Obj("PowMarker", powBar);
		Renderer(marker, "power_marker");
		SelectPow pow = Add<SelectPow>(Obj("PowHolder", powBar), p => { p.ball = mover; p.powerBall = marker.transform; p.powerBack = powBar; });
		Add<CanvasClicker>(Obj("Clicker"), c => { c._selectDir = dir; c._selectPow = pow; });
		GameObject character = Obj("Character", x: 12);
		Add<AudioSource>(character, a => a.clip = Assets.Clip("ouch"));
		GravityScale gravity = Add<GravityScale>(character);
		// Parts stack by index under Character at x 12: Head at y 2, Body at 1 and Legs at 0,
		// tagged head, body and legs.
		Rigidbody2D[] parts = new[] { "Head", "Body", "Legs" }.Select((part, i) => Body(Obj(part, character, y: 2 - i, tag: part.ToLower()), 0)).ToArray();
		foreach (Rigidbody2D part in parts) {
			Add<ReactToBall>(part.gameObject, r => { r.follow = follow; r._gScale = gravity; });
			Add<BodySound>(part.gameObject);
		}
		// Head and body are parts 0 and 1 of the array built above.
		gravity.head = parts[0];
		gravity.body = parts[1];
		GameObject bound = Obj("Bound");
		Add<BoxCollider2D>(bound);
		Add<Bound>(bound);
		for (int i = 1; i <= 2; i++) {
			// Two coins, at x 4 and 8, both at height 3.
			GameObject coin = Obj("Coin" + i, x: 4 * i, y: 3);
			Add<CircleCollider2D>(coin);
			SpriteRenderer look = Renderer(coin, "coin");
			Add<Coin>(coin, c => { c._myType = CollectibleType.normalCollectible; c._renderers = new[] { look }; c.decreaseAlfa = .05f; });
		}
		GameObject press = Obj("PressButton", x: 6);
		Add<BoxCollider2D>(press);
		// The platform is a separate top-level object at the button's x, one unit up.
		Add<ButtonMover>(press, b => { b.obj = Obj("Platform", x: 6, y: 1); b.floorTarget = -1; b.anim = Add<Animator>(press); });
		// The lift's rigidbody is added inside the lift's own setter, with no gravity and a mass
		// of 200.
		Add<Lift>(Obj("Lift", x: 8), l => { l._maxHeight = 3; Add<Rigidbody2D>(l.gameObject, b => { b.gravityScale = 0; b.mass = 200; }); });
		GameObject box = Obj("Box", x: 13, tag: "Box");
		Body(box, 0);
		Add<AudioSource>(box);
		Add<Box>(box);
		GameObject barrel = Obj("Barrel", x: 10);
		Add<BoxCollider2D>(barrel);
		Add<AudioSource>(barrel);
		Add<BarrelSound1>(barrel);
		GameObject gear = Obj("Gear", x: 14, y: 1);
		Body(gear, 0);
		Add<Animator>(gear);
		// The gear's AudioSource is created inside this setter and kept by the explosion.
		Add<GearExplosion>(gear, g => { g._source = Add<AudioSource>(gear); g._useCountDown = true; g._consantExplosionTime = 3; g._explosionForce = 5; g._explosionRadius = 3; });
		GameObject sparks = Obj("Sparks", gear);
		Add<ParticleSystem>(sparks);
		Add<Renderer>(sparks);
		// Sparks draw on the Foreground sorting layer, with order 5.
		Add<HT_SetParticleSortingLayer>(sparks, h => { h.sortingLayerName = "Foreground"; h.sortingOrder = 5; });
	}

	static void RocketMan()
	{
		Common();
		GameObject cam = Camera();
		GameObject character = Obj("Character", x: 0, y: 1);
		// Here the parts stand at y 1, 0 and -1 under a Character placed at height 1.
		Rigidbody2D[] parts = new[] { "Head", "Body", "Legs" }.Select((part, i) => Body(Obj(part, character, y: 1 - i, tag: part.ToLower()), 0)).ToArray();
		GameObject head = parts[0].gameObject, body = parts[1].gameObject;
		Add<CameraFollow>(cam, f => {
			// The camera starts on the body and also follows vertically, between x -50 and 200, up
			// to height 100.
			f._targetOnStart = body.transform;
			f.farLeft = Obj("FarLeft", x: -50).transform;
			f.farRight = Obj("FarRight", x: 200).transform;
			f.followY = true;
			f.maxCamHeight = 100;
		});
		// The parallax component sits on the camera itself.
		Add<BackgroundParallax>(cam, p => { p._targetOnStart = body.transform; p.backgrounds = Obj("Backgrounds").transform; p.parallaxScale = .5f; p.smoothing = 2; });
		// Both jet pictures start inactive. The cannon gets them as TurControl components, and the
		// controller gets them as objects.
		GameObject left = Picture("LeftJet", null, "jet_left", active: false).gameObject;
		GameObject right = Picture("RightJet", null, "jet_right", active: false).gameObject;
		GameObject hud = Obj("HUD");
		GameObject barrel = Obj("Barrel", x: -1);
		Cannon cannon = Add<Cannon>(Obj("Cannon"), c => {
			// The cannon reads all three upgrade tables, the same objects the menu's upgrade rows
			// use.
			c._cannonForceValues = Assets.cannonUpgrades;
			c._jetCapacityValues = Assets.jetUpgrades;
			c._controlValues = Assets.controlUpgrades;
			c._fuelFill = Picture("FuelFill", hud, "fuel");
			c._fuelWarning = Picture("FuelWarning", hud, "fuel_warning", false);
			c._source = Add<AudioSource>(c.gameObject);
			c.rigidbodies = parts;
			// The cannon's body is parts[1], the same body the camera follows.
			c._body = parts[1];
			c._cannonTransform = barrel.transform;
			c._leftControl = Add<TurControl>(left, t => t._animator = Add<Animator>(left));
			c._rightControl = Add<TurControl>(right, t => t._animator = Add<Animator>(right));
			c._MinMaxCamSize = new Vector2(5, 10);
			c._cannon = Renderer(barrel, "cannon");
			c._cannonBase = Renderer(Obj("CannonBase", x: -1), "cannon_base");
			c._engineFireLeft = Renderer(Obj("EngineFireLeft", body), "engine_fire");
			c._engineFireRight = Renderer(Obj("EngineFireRight", body), "engine_fire");
		});
		GameObject result = Obj("ResultWindow", active: false);
		GameObject reward = Obj("CoinsRewardObj", result);
		RMController controller = Add<RMController>(Obj("RMController"), r => {
			r._mainCam = cam.GetComponent<Camera>();
			r._coinsCount = Label("Coins", hud);
			r._potatosCount = Label("Potatos", hud);
			// The reward label sits in CoinsRewardObj, a child of the inactive result window.
			r._coinsReward = Label("CoinsReward", reward);
			r._startCamSize = 15;
			r._startCamPos = new Vector3(40, 10, -10);
			r._cannonCamPos = new Vector3(0, 1, -10);
			r._cannon = cannon;
			r._leftControl = left;
			r._rightControl = right;
			r._fireReminder = Picture("FireReminder", hud, "tap_to_fire").gameObject;
			r._coinsRewardObj = reward;
			r._levelResultObj = result;
			r._gameOverBack = Picture("ResultBack", result, "none");
			r._helpObject = Picture("Help", null, "help", active: false).gameObject;
			r._body = Renderer(body, "body");
			r._bodyBack = Renderer(Obj("BodyBack", body), "body_back");
			r._face = Renderer(Obj("Face", head), "face");
			r._hat = Renderer(Obj("Hat", head), "none");
			// The scene's flag for starting here without the menu: the save is loaded first.
			r._loadGameData = !GameData.gameData;
		});
		Add<CanvasClicker>(Obj("CannonClicker"), c => { c._cannon = true; c._rmController = controller; });
		Add<BadgeController>(Obj("Badges"), b => {
			// Reads the Potatos label that the RMController setter above has already stored, so
			// this Add must stay after that one.
			b._collected = controller._potatosCount;
			b._badgesLeft = Label("BadgesLeft", hud);
			b._collectedFill = Picture("BadgesFill", hud, "badges_fill");
			b._obj = Collectible("Badge", CollectibleType.badge);
			b._amount = 3;
			// Badges spawn within x 10 to 60 and y 5 to 30.
			b._XSpawnRange = new Vector2(10, 60);
			b._YSpawnRange = new Vector2(5, 30);
			b._createSpecial = true;
			b._randomSpecialPosition = true;
			b._specialObj = Collectible("SuperBadge", CollectibleType.superBadge);
			b._specialSpeedMultuplier = 1.5f;
		});
		Add<RefuelController>(Obj("Refuel"), r => {
			r._refuelBarrel = Assets.Sprite("refuel_barrel");
			// Four barrels at x 15, 30, 45 and 60, at height 5, each with its own sound.
			r._barrels = Enumerable.Range(1, 4).Select(i => {
				GameObject go = Obj("FuelBarrel" + i, x: 15 * i, y: 5);
				Add<BoxCollider2D>(go);
				Add<AudioSource>(go);
				Add<BarrelSound1>(go);
				return new RefuelController.Barrels { _barrelObj = go, _renderer = Renderer(go, "barrel") };
			}).ToArray();
		});
		// The bomb comes from Host.Prefab rather than Obj and is handed to the Bomber.
		GameObject bomb = Host.Prefab("Bomb");
		Body(bomb, 0);
		Renderer(bomb, "bomb");
		Add<Explosion>(bomb, e => { e._useCountDown = true; e._consantExplosionTime = 1; e._explosionForce = 5; e._explosionRadius = 4; e._forceMode = ForceMode2D.Impulse; });
		Add<Bomber>(Obj("Bomber"), b => { b._bomb = bomb; b._minMaxSpawnRange = new Vector2(2, 4); b._spawnPosition = Obj("BombSpawn", x: 20, y: 10).transform; });
		Add<AirShipController>(Obj("Airships"), a => {
			a._obj = Airship("Airship");
			a._amount = 2;
			a._airshipsSprites = new[] { Assets.Sprite("airship_red"), Assets.Sprite("airship_blue") };
			a._force = new Vector2(1, 0);
			a._XSpawnRange = new Vector2(-40, 40);
			a._YSpawnRange = new Vector2(15, 30);
			a._createSpecial = true;
			a._specialObj = Airship("Zeppelin");
		});
		// In this scene the pop-up is built last.
		PopUp();
	}

	static GameObject Collectible(string name, CollectibleType type)
	{
		GameObject go = Host.Prefab(name);
		Add<CircleCollider2D>(go);
		// The sprite name is the object's name in lower case, so SuperBadge uses superbadge.
		SpriteRenderer look = Renderer(go, name.ToLower());
		Add<Coin>(go, c => { c._myType = type; c._renderers = new[] { look }; c.decreaseAlfa = .05f; });
		return go;
	}

	static GameObject Airship(string name)
	{
		GameObject go = Host.Prefab(name);
		// Same naming, so Zeppelin uses zeppelin.
		Renderer(go, name.ToLower());
		Body(go, 0);
		return go;
	}
}
