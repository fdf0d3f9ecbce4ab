/*
 * Builds the game's shared assets in Make, which must run before Sprite or Clip is called, because
 * both read dictionaries that Make creates. Sprites and clips are cached by name, so every request
 * for the same name gets the same object, whether it comes from Make's own setters or from the
 * scene builders. The upgrade tables, the clothes and the Settings asset are each built by handing
 * a setter to Host.Asset, and the Settings setter draws on these same caches.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's assets in one place: the Settings values, the upgrade tables, the clothes, and the
/// placeholder sprites and clips (named for what they show or sound like).
/// </summary>
public static class Assets {

	public static Settings settings;
	public static Upgrades jetUpgrades;
	public static Upgrades cannonUpgrades;
	public static Upgrades controlUpgrades;
	static Dictionary<string, Sprite> sprites;
	static Dictionary<string, AudioClip> clips;

	public static Sprite Sprite(string name)
	{
		// Creates the sprite only on the first request; any later call with the same name returns
		// the cached sprite.
		if (!sprites.ContainsKey(name)) sprites[name] = new Sprite(name);
		return sprites[name];
	}

	/// <summary>
	/// The length is used only when the name is first seen. After Clip("click", .1f), a plain
	/// Clip("click") returns that 0.1-second clip, not a new 0.5-second one.
	/// </summary>
	public static AudioClip Clip(string name, float length = .5f)
	{
		if (!clips.ContainsKey(name)) clips[name] = new AudioClip(name, length);
		return clips[name];
	}

	public static void Make()
	{
		// Make replaces both caches, so calling it again drops every earlier sprite and clip.
		sprites = new Dictionary<string, Sprite>();
		clips = new Dictionary<string, AudioClip>();
		jetUpgrades = Table(new[] { 2, 3, 4, 5 }, new[] { 0, 10, 20, 30 });
		cannonUpgrades = Table(new[] { 10, 12, 14, 16 }, new[] { 0, 10, 20, 40 });
		controlUpgrades = Table(new[] { 1, 2, 3, 4 }, new[] { 0, 5, 10, 20 });
		settings = Host.Asset<Settings>(s => {
			s._mainMenuTheme = Clip("main_menu_theme", 60);
			s._showOST = Clip("show_theme", 60);
			s._showOSTOnNoFuel = Clip("no_fuel_theme", 60);
			s._magicWheel = Clip("magic_wheel");
			s._notEnoughCoins = Clip("not_enough_coins");
			s._notEnoughPotatos = Clip("not_enough_potatos");
			s._unlockLevel = Clip("unlock");
			s._buyClothes = Clip("buy");
			s._click = Clip("click", .1f);
			s._clickSelect = Clip("click_select");
			s._coinCollected = Clip("coin");
			s._potatoCollected = Clip("potato");
			s._superPotatoCollected = Clip("super_potato");
			s._boxHit = Clip("box_hit");
			s._barrelHit = Clip("barrel_hit");
			s._canonShot = Clip("cannon_shot");
			s._winRound = Clip("win");
			s._loseRound = Clip("lose");
			s._newItem = Clip("new_item");
			s._explosion = Clip("explosion");
			s._lowFuel = Clip("low_fuel", 1);
			s._refuel = Clip("refuel");
			s._ballKick = Clip("ball_kick");
			// A straight line from (0, 0) to (1, 1), so between 0 and 1 the curve returns its
			// input.
			s._potatoBonusCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
			s._potatoBonusCount = 5;
			// GameController.Play picks one of these by (int)_hitTarget - 1, so the order of the
			// three sprites must follow that enum's values.
			s._golfAims = new[] { Sprite("aim_legs"), Sprite("aim_head"), Sprite("aim_body") };
			s._winWindow = Sprite("win_window");
			s._loseWindow = Sprite("lose_window");
			s._levelPrices = new List<int> { 0, 10, 20 };
			s._setGolfWindowName = "golfWindow";
			s._setRocketWindowName = "rocketWindow";
			// GameController.Win indexes this by stars - 1: one star pays 5 coins, and three stars
			// pay 20.
			s._golf_rewards = new[] { 5, 10, 20 };
			// The first item passed becomes the collection's base item and is kept apart from the
			// list of the others.
			s._headCollection = Collection(Item("head_base", true, "face", "face"),
				Item("cap", true, "cap", "face"), Item("crown", false, "crown", "face"), Item("helmet", false, "helmet", "helmet", true));
			s._bodyCollection = Collection(Item("body_base", true, "body", "body_back"),
				Item("tshirt", true, "tshirt", "tshirt_back"), Item("suit", false, "suit", "suit_back"), Item("armor", false, "armor", "armor_back"));
			s._flightPriceMult = 5;
			s._refuelSpawnProb = .3f;
			s._upgradeComplete = Sprite("upgrade_complete");
			s._winState = Sprite("win_state");
			s._loseState = Sprite("lose_state");
			s._engineValueModifier = .05f;
		});
	}

	static Upgrades Table(int[] values, int[] prices)
	{
		// The arrays are stored as passed, not copied, so the table shares these array objects.
		return Host.Asset<Upgrades>(u => { u._uPValues = values; u._upPrice = prices; });
	}

	static ClothItem Item(string id, bool free, string sprite, string back, bool replace = false)
	{
		return Host.Asset<ClothItem>(c => {
			// The asset's name and its id are the same string. The preview sprite is the id plus
			// "_icon", so "cap" uses "cap_icon".
			c.name = c._id = id;
			c._avialableFromStart = free;
			c._viewSprite = Sprite(id + "_icon");
			c._sprite = Sprite(sprite);
			c._back = Sprite(back);
			c.mustReplace = replace;
			c._posInGame = new Vector2(0, .4f);
			c.posModel = new Vector2(0, 40);
		});
	}

	static ItemCollection Collection(ClothItem baseItem, params ClothItem[] items)
	{
		// The params array is copied into a new list.
		return Host.Asset<ItemCollection>(c => { c._baseItem = baseItem; c._itemCollection = new List<ClothItem>(items); });
	}
}
