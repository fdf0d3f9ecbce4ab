/*
 * Drives the RocketMan scene end to end through the Harness helpers. Each test starts the scene,
 * sometimes from a JSON save state. It feeds scripted input steps to Do and checks sprites, UI
 * text and fills, rigidbody values, and the sound or ad lines that Do returns. Most tests open
 * with Fire, because the cannon ignores taps until the camera overview has ended.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Harness;

public class RocketManTests {

	/// <summary>Waits out the camera overview, then fires.</summary>
	static string Fire()
	{
		// The 2.5 second wait outlasts the zoomed-out overview, which ends with the camera at size
		// 5. The 0.6 second wait lets the launch report its sound and direction.
		return Do("wait 2.5", "tap CannonClicker", "wait 0.6");
	}

	[Fact]
	public void RoundStartsWithOverviewClothesAndHelp()
	{
		Start("RocketMan", "{\"_lastHeadItem\":\"helmet\",\"_lastBodyItem\":\"tshirt\"}");
		Assert.Equal("helmet", Get<SpriteRenderer>("Face").sprite.name);
		Assert.False(Get<SpriteRenderer>("Hat").enabled);
		Assert.Equal("tshirt_back", Get<SpriteRenderer>("BodyBack").sprite.name);
		Assert.True(Active("Help"));
		Assert.Equal(15, Get<Camera>("Main Camera").orthographicSize);
		Do("wait 2.5");
		Assert.Equal(5, Get<Camera>("Main Camera").orthographicSize);
		Assert.Equal(0, Find("Main Camera").transform.position.x);
		// Sampled a quarter second apart, the fire reminder's visibility and the barrel's angle
		// must both change, so both animate once the overview ends.
		bool reminder = Active("FireReminder");
		float angle = Find("Barrel").transform.rotation.eulerAngles.z;
		Do("wait 0.26");
		Assert.NotEqual(reminder, Active("FireReminder"));
		Assert.NotEqual(angle, Find("Barrel").transform.rotation.eulerAngles.z);
		// A save with one game played hides the help panel.
		Start("RocketMan", "{\"rmGamesPlayed\":1}");
		Assert.False(Active("Help"));
	}

	[Fact]
	public void FireLaunchesWithUpgradedForce()
	{
		Start("RocketMan", "{\"_cannonForce\":3}");
		// A tap during the overview produces no shot.
		Assert.DoesNotContain("cannon_shot", Do("tap CannonClicker", "wait 0.6"));
		string said = Fire();
		Assert.Contains("sound: cannon_shot", said);
		Assert.Contains("direction is", said);
		Assert.True(Active("LeftJet") && Active("RightJet"));
		Vector2 v = Get<Rigidbody2D>("Head").velocity;
		// The aim angle varies, so only the sum of the velocity components is bounded, here for a
		// _cannonForce of 3.
		Assert.InRange(v.x + v.y, 10, 16);
		Assert.Equal(1, Get<Rigidbody2D>("Legs").gravityScale);
		// After launch, another tap produces no output at all.
		Assert.Empty(Do("tap CannonClicker", "wait 0.6"));
	}

	[Fact]
	public void JetsBurnFuelUntilTheRoundIsLost()
	{
		Start("RocketMan");
		Fire();
		Vector2 before = Get<Rigidbody2D>("Body").velocity;
		Do("down RightJet", "wait 0.5", "up RightJet");
		// Half a second on one jet leaves 0.75 of the tank, which implies about two seconds of
		// burn from full. The third argument compares to one decimal place.
		Assert.Equal(.75f, Get<Image>("FuelFill").fillAmount, 1);
		Assert.True(Get<Rigidbody2D>("Body").velocity.x > before.x);
		// Pressing the right jet fires StartEngine on the left jet's animator.
		Assert.Equal("StartEngine", Get<Animator>("LeftJet").lastTrigger);
		Do("wait 0.2");
		// Fuel stays put while no jet is held.
		Assert.Equal(.75f, Get<Image>("FuelFill").fillAmount, 1);
		// Holding A burns the remaining fuel, raising the low-fuel warning and then the empty-tank
		// theme. The loss follows within 1.3 more seconds, and it gives no coin reward.
		string said = Do("key A", "wait 1.4");
		Assert.Contains("sound: low_fuel", said);
		Assert.Contains("sound: no_fuel_theme", said);
		Assert.Contains("sound: lose", Do("wait 1.3", "release A"));
		Assert.Equal(0, Get<Image>("FuelFill").fillAmount);
		Assert.True(Active("ResultWindow"));
		Assert.Equal("lose_state", Get<Image>("ResultBack").sprite.name);
		Assert.False(Active("CoinsRewardObj"));
	}

	[Fact]
	public void RefuelBarrelRefillsOnce()
	{
		Start("RocketMan");
		// A spawn probability of 1, applied by reloading the scene, makes the refuel barrel
		// certain to appear.
		Assets.settings._refuelSpawnProb = 1;
		Host.Load("RocketMan");
		Fire();
		Assert.Equal("refuel_barrel", Get<SpriteRenderer>("FuelBarrel2").sprite.name);
		Do("key D", "wait 1", "release D");
		Assert.Equal(.5f, Get<Image>("FuelFill").fillAmount, 1);
		Assert.Contains("sound: refuel", Do("hit FuelBarrel2 Head 3 0"));
		// One hit by Head adds 0.2, taking the fill from 0.5 to 0.7. A later hit by Legs adds
		// nothing, and the barrel is gone within 0.2 seconds.
		Assert.Equal(.7f, Get<Image>("FuelFill").fillAmount, 1);
		Assert.DoesNotContain("refuel", Do("hit FuelBarrel2 Legs 3 0"));
		Do("wait 0.2");
		Assert.False(Active("FuelBarrel2"));
	}

	[Fact]
	public void AllBadgesWinTheRound()
	{
		Start("RocketMan", "{\"totalCoins\":20,\"_totalPotatos\":2,\"_jetPack\":2}");
		Fire();
		Assert.Equal("0/3", Text("BadgesLeft"));
		Do("enter Badge(Clone) Body", "enter Badge(Clone) Head", "enter Badge(Clone)#2 Legs");
		// Body and Head both touch the same badge, so the three entries count as two collected
		// badges. That gives 2 potatoes plus 2 and a fill of 2/4.
		Assert.Equal("2/4", Text("BadgesLeft"));
		Assert.Equal("4", Text("Potatos"));
		Assert.Equal(.5f, Get<Image>("BadgesFill").fillAmount);
		Assert.Contains("sound: super_potato", Do("enter SuperBadge(Clone) Body"));
		// The super badge adds 10 potatoes: 4 becomes 14.
		Assert.Equal(14, GameData._totalPotatos);
		Do("enter Badge(Clone)#3 Body");
		Assert.Equal("4", Text("CoinsReward"));
		Assert.Contains("sound: win", Do("wait 1.1"));
		Assert.Equal("win_state", Get<Image>("ResultBack").sprite.name);
		// The win pays the 4-coin reward: 20 + 4 = 24.
		Assert.Equal("24", Text("Coins"));
		Assert.DoesNotContain("ad:", Do("wait 0.3"));
		Do("click RMController PlayAgain", "wait 0.1");
		// Playing again here costs 10 coins, taking 24 down to 14. The second win then shows an
		// interstitial, which the first did not.
		Assert.Equal("14", Text("Coins"));
		Fire();
		Do("enter Badge(Clone) Body", "enter Badge(Clone)#2 Body", "enter Badge(Clone)#3 Body", "enter SuperBadge(Clone) Body");
		Assert.Contains("ad: interstitial", Do("wait 1.4"));
	}

	[Fact]
	public void BombsPushBodiesAndAirshipsRoam()
	{
		Start("RocketMan");
		Fire();
		Assert.NotEqual(0, Get<Rigidbody2D>("Airship(Clone)").velocity.x);
		WaitUntil(() => Find("Bomb(Clone)") != null);
		Do("wait 0.98");
		// The bomb is placed one unit from Body just before the last short wait. In that wait the
		// bomb vanishes and Body's velocity changes by more than 10.
		Find("Bomb(Clone)").transform.position = Find("Body").transform.position + new Vector3(1, 0, 0);
		Vector2 before = Get<Rigidbody2D>("Body").velocity;
		Do("wait 0.02");
		Assert.False(Active("Bomb(Clone)"));
		Assert.True((Get<Rigidbody2D>("Body").velocity - before).magnitude > 10);
	}

	/// <summary>Another airship spawner beside the scene's, with SPECIAL as its special object.</summary>
	static void MoreShips(GameObject special)
	{
		AirShipController scene = Get<AirShipController>("Airships");
		AirShipController ships = new GameObject("MoreShips").AddComponent<AirShipController>();
		ships._obj = scene._obj;
		ships._airshipsSprites = scene._airshipsSprites;
		ships._amount = 1;
		ships._force = scene._force;
		// The special object is only requested when one is given.
		ships._createSpecial = special != null;
		ships._specialObj = special;
	}

	[Fact]
	public void SpawnersGoOnWithoutTheirSpecialObject()
	{
		Start("RocketMan");
		BadgeController badges = new GameObject("MoreBadges").AddComponent<BadgeController>();
		badges._badgesLeft = Get<Text>("BadgesLeft");
		badges._obj = Get<BadgeController>("Badges")._obj;
		badges._amount = 1;
		MoreShips(null);
		// Handing a ship spawner the badge spawner's special object yields the rigidbody message.
		MoreShips(Get<BadgeController>("Badges")._specialObj);
		Assert.Contains("Object requires rigibody attached", Do("wait 0.02"));
		Assert.Equal("0/1", Text("BadgesLeft"));
		// Firing and running on checks that the round proceeds despite these spawners.
		Fire();
		Do("wait 0.5");
	}

	[Fact]
	public void AfterTheRoundPlayAgainOrMenu()
	{
		Start("RocketMan", "{\"totalCoins\":4,\"_jetPack\":1}");
		// With 4 coins and _jetPack 1, Play Again leaves the coins unchanged and opens the Not
		// Enough Money dialog.
		Do("wait 0.5", "click RMController PlayAgain", "wait 0.1");
		Assert.Equal("4", Text("Coins"));
		Assert.Equal("Not Enough Money", Text("DialogText"));
		Do("click RMController ToMainMenu", "wait 0.1");
		Assert.Equal("Start", SceneManager.GetActiveScene().name);
		// Returning to the menu saves rmGamesPlayed as 0.
		Assert.Contains("\"rmGamesPlayed\":0", File.ReadAllText(SaveFile));
		Assert.Equal("4", Text("Coins"));
	}
}
