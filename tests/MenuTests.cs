/*
 * Drives the Start menu and the RocketMan scene through Harness. Each test launches with a JSON
 * save, clicks or taps named objects, then checks texts, sprites, enabled flags, the printed log
 * and the save file. The Rich save gives 50 coins, 7 potatos, a first level cleared with three
 * stars and jet pack level 1. Several tests read prices and upgrade levels from it.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Harness;

public class MenuTests {

	const string Rich = "{\"totalCoins\":50,\"_totalPotatos\":7,\"progress\":1,\"lastUnlocked\":0,\"starsResult\":[3,0,0],\"_jetPack\":1}";

	[Fact]
	public void LaunchShowsSavedProgress()
	{
		// With Rich, level 2 is still locked because lastUnlocked is 0, and it shows a price of
		// 10. Level 3 keeps its lock image, and jet pack 1 is shown as Fuel 3.
		Start("Start", Rich);
		Assert.Equal("50", Text("Coins"));
		Assert.Equal("7", Text("Potatos"));
		Assert.True(Active("Level1Star3"));
		Assert.False(Active("Level2Star1"));
		Assert.False(Get<Button>("Level2Zone").enabled);
		Assert.Equal("10", Text("Level2PriceText"));
		Assert.True(Get<Image>("Level3Lock").enabled);
		Assert.Equal("Fuel 3", Text("jetLevel"));
		Assert.Equal("5", Text("FuelPrice"));
		Assert.Equal("15", Text("BuyItemPrice"));
		Assert.False(Active("LevelWindow"));
	}

	[Fact]
	public void LevelsOpenWithProgress()
	{
		// Level 2 opens through lastUnlocked 1, which also hides its price. Level 3 opens through
		// progress 3 alone, which also turns its lock image off.
		Start("Start", "{\"progress\":1,\"lastUnlocked\":1}");
		Assert.True(Get<Button>("Level2Zone").enabled);
		Assert.False(Active("Level2Price"));
		Start("Start", "{\"progress\":3}");
		Assert.True(Get<Button>("Level3Zone").enabled);
		Assert.False(Get<Image>("Level3Lock").enabled);
	}

	[Fact]
	public void SoundSwitchesOffAndOn()
	{
		Start("Start");
		// With sound off, the button shows sound_off and a later click prints no sound line.
		// Switching sound back on plays the click.
		Do("click StartManager SwitchSound");
		Assert.Equal("sound_off", Get<Image>("SoundButton").sprite.name);
		Assert.DoesNotContain("sound:", Do("click StartManager YouTube"));
		Assert.Contains("sound: click", Do("click StartManager SwitchSound"));
		Assert.Equal("sound_on", Get<Image>("SoundButton").sprite.name);
	}

	[Fact]
	public void OpenTabIsKeptForTheNextMenuLoad()
	{
		Start("Start");
		// The rocket tab chosen in the level window must survive a round trip to level 0. The
		// window, the currency and the rocket panel come back open, with the tab drawn as
		// selected. A second SetWindowActiveState then closes the window.
		Do("click StartManager SetWindowActiveState LevelWindow", "wait 0.1", "tap RocketTab");
		Assert.True(Active("RocketPanel"));
		Assert.False(Active("GolfPanel"));
		Do("click LevelPers SelectLevel 0", "wait 0.1");
		Assert.True(Active("LevelWindow"));
		Assert.True(Active("Currency"));
		Assert.True(Active("RocketPanel"));
		Assert.Equal("tab_selected", Get<Image>("RocketTab").sprite.name);
		Do("click StartManager SetWindowActiveState LevelWindow");
		Assert.False(Active("LevelWindow"));
	}

	[Fact]
	public void LinksOpen()
	{
		Start("Start");
		// Each of the three buttons should open exactly one https link. The number of split pieces
		// minus one counts them.
		string shown = Do("click StartManager YouTube", "click StartManager Rate", "click StartManager About");
		Assert.Equal(3, shown.Split("open: https://").Length - 1);
	}

	[Fact]
	public void UnlockLevelWithCoins()
	{
		Start("Start", "{\"totalCoins\":5,\"progress\":1}");
		// 5 coins are short of the price of 10, so the test checks the sound, the dialog and its
		// text. With 50 coins the unlock leaves 40, enables the zone and saves lastUnlocked 1.
		string said = Do("click LevelPers UnlockLevel Level2Zone");
		Assert.Contains("sound: not_enough_coins", said);
		Assert.Equal("Not Enough Money", Text("DialogText"));
		Assert.True(Active("Dialog"));
		GameData.TotalCoins = 50;
		Do("click LevelPers UnlockLevel Level2Zone");
		Assert.Equal("40", Text("Coins"));
		Assert.True(Get<Button>("Level2Zone").enabled);
		Assert.Contains("\"lastUnlocked\":1", File.ReadAllText(SaveFile));
	}

	[Fact]
	public void SelectLevelStartsGolf()
	{
		Start("Start");
		// SelectLevel 2 loads build index 2, a golf scene with MagicWheel, and the menu's
		// LevelPers is gone.
		Do("click LevelPers SelectLevel 2", "wait 0.1");
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
		Assert.NotNull(Find("MagicWheel"));
		Assert.Null(Find("LevelPers"));
	}

	[Fact]
	public void UpgradesCostPotatos()
	{
		Start("Start", "{\"_totalPotatos\":15}");
		// With 15 potatos, the jet upgrade costs 10, leaving 5. It shows Fuel 3, enables the first
		// fill bar and raises the price to 20. The cannon upgrade is then too dear, and the
		// control upgrade takes the last 5.
		Do("click LevelPers UpgradeJet jet");
		Assert.Equal("5", Text("Potatos"));
		Assert.Equal("Fuel 3", Text("jetLevel"));
		Assert.True(Get<Image>("jetFill1").enabled);
		Assert.Equal("20", Text("jetPrice"));
		string said = Do("click LevelPers UpgradeCannon cannon");
		Assert.Contains("sound: not_enough_potatos", said);
		Assert.Equal("Not Enough Potatos", Text("DialogText"));
		Do("click LevelPers UpgradeControl control");
		Assert.Equal("Control 2", Text("controlLevel"));
		Assert.Equal("0", Text("Potatos"));
	}

	[Fact]
	public void TopUpgradeShowsCompleted()
	{
		// From cannon level 2, one upgrade costs 40 and reaches the top: Force 16, the complete
		// sprite and a disabled button.
		Start("Start", "{\"_totalPotatos\":100,\"_cannonForce\":2}");
		Do("click LevelPers UpgradeCannon cannon");
		Assert.Equal("Force 16", Text("cannonLevel"));
		Assert.Equal("upgrade_complete", Get<Image>("cannonUpgrade").sprite.name);
		Assert.False(Get<Button>("cannonUpgrade").enabled);
		Assert.Equal(60, GameData._totalPotatos);
	}

	[Fact]
	public void BuyEveryItemThenButtonTurnsOff()
	{
		Start("Start", "{\"_totalPotatos\":100}");
		// Four purchases at 15 each take 60 potatos and open two head and two body items. After
		// that, the buy button is disabled, the little potato is hidden, and NewItem reaches full
		// alpha within a second.
		for (int i = 0; i < 4; i++) Assert.Contains("sound: new_item", Do("click LevelPers BuyNewItem"));
		Assert.Equal(40, GameData._totalPotatos);
		Assert.Equal(2, GameData.gameData._openedItemsHead.Count);
		Assert.Equal(2, GameData.gameData._openedItemsBody.Count);
		Assert.True(Active("NewItem"));
		Assert.False(Get<Button>("BuyItem").enabled);
		Assert.Equal("upgrade_complete", Get<Image>("BuyItem").sprite.name);
		Assert.False(Active("LittlePotato"));
		Do("wait 1");
		Assert.True(Get<Image>("NewItem").color.a >= 1);
	}

	[Fact]
	public void DressUpIsWornInRocketMan()
	{
		// Only suit is owned among body items. The head picker moves right to cap, and two steps
		// left end on cap again.
		Start("Start", "{\"_openedItemsBody\":[\"suit\"]}");
		Do("click CustomWindow SetActive true", "click HeadPicker SelectRight");
		Assert.Equal("cap", Get<Image>("HeadShow").sprite.name);
		Do("click BodyPicker SelectLeft");
		Assert.Equal("suit", Get<Image>("BodyShow").sprite.name);
		Do("click HeadPicker SelectLeft", "click HeadPicker SelectLeft");
		Assert.Equal("cap", Get<Image>("HeadShow").sprite.name);
		// Closing the window stores cap as the last head item. RocketMan then wears cap and suit,
		// and back in the menu the head view shows cap_icon.
		Do("click CustomWindow SetActive false");
		Assert.Equal("cap", GameData.gameData._lastHeadItem);
		Do("click LevelPers RocketMan", "wait 0.1");
		Assert.Equal("cap", Get<SpriteRenderer>("Hat").sprite.name);
		Assert.Equal("suit", Get<SpriteRenderer>("Body").sprite.name);
		Do("click RMController ToMainMenu", "wait 0.1", "click CustomWindow SetActive true");
		Assert.Equal("cap_icon", Get<Image>("HeadView").sprite.name);
	}

	[Fact]
	public void BuyFuelThenFly()
	{
		Start("Start", "{\"totalCoins\":3,\"_jetPack\":1}");
		// With 3 coins the fuel purchase fails, and show prints the dialog's text.
		Assert.Contains("Not Enough Money", Do("click LevelPers FuelButton", "show"));
		GameData.TotalCoins = 12;
		// With 12 coins, fuel costs 5, leaving 7, and the fly button replaces the fuel button. The
		// count of 7 carries over into RocketMan.
		Do("click LevelPers FuelButton", "wait 1.2");
		Assert.Equal("7", Text("Coins"));
		Assert.True(Active("FlyButton"));
		Assert.False(Active("FuelButton"));
		Do("click LevelPers RocketMan", "wait 0.1");
		Assert.Equal("RocketMan", SceneManager.GetActiveScene().name);
		Assert.Equal("7", Text("Coins"));
	}

	[Fact]
	public void ShareGivesBonusOnce()
	{
		Start("Start", "{\"_totalPotatos\":1}");
		string said = Do("click ShareButton StartSharing", "wait 1.5");
		Assert.Contains("android: com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent)", said);
		Assert.Contains("android: androidx.core.content.FileProvider.getUriForFile(", said);
		Assert.DoesNotContain("file://", said);
		Assert.Equal(6, GameData._totalPotatos);
		Assert.False(Active("BonusPotato"));
		// The screenshot must begin with the PNG signature. Byte 19 is the lowest byte of the
		// width in the IHDR header, so it pins the image size.
		byte[] png = File.ReadAllBytes(Path.Combine(DataPath, "RocketManScreenShot.png"));
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, png[..4]);
		Assert.Equal(160, png[19]);
		// A second share adds nothing, and the save holds the 6 potatos.
		Do("click ShareButton StartSharing", "wait 1.5");
		Assert.Equal(6, GameData._totalPotatos);
		Assert.Contains("\"_totalPotatos\":6", File.ReadAllText(SaveFile));
	}

	[Fact]
	public void ProgressSavesLoadsAndClears()
	{
		Start("Start", Rich);
		// Changed statics are saved, then the scenes are rebooted, cannon force is zeroed and the
		// saved text is written back before Start reloads. The asserted values can therefore only
		// come from the file.
		GameData._cannonForce = 2;
		GameData.gameData._openedItemsHead.Add("crown");
		GameData.gameData.Save();
		string saved = File.ReadAllText(SaveFile);
		Scenes.Boot();
		GameData._cannonForce = 0;
		File.WriteAllText(SaveFile, saved);
		Host.Load("Start");
		Host.Frame();
		Assert.Equal(2, GameData._cannonForce);
		Assert.Equal(50, GameData.TotalCoins);
		Assert.Equal(new[] { "crown" }, GameData.gameData._openedItemsHead);
		Assert.Equal(3, GameData.gameData.StarsResult[0]);
		// Clear must delete the save file.
		GameData.gameData.Clear();
		Assert.False(File.Exists(SaveFile));
	}

	[Fact]
	public void BrokenSaveStartsOver()
	{
		// A save that is not JSON must print that message at launch and start from 0 coins.
		Assert.Contains("deserealization failed", Start("Start", "not json"));
		Assert.Equal("0", Text("Coins"));
	}
}
