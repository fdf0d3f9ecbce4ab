/*
 * Runs whole golf levels through Harness. Each test starts a scene with a JSON save, drives it
 * with text commands (click, tap, wait, hit, enter, exit, key, release) and checks the printed
 * log, object states, static game data and the raw save file. Spin sets up a wheel result. Aim
 * waits for the arrow, then the power marker, to reach chosen ranges before each tap. Shoot adds
 * the strike and then either a contact with a named part or the ball leaving Bound.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Harness;

public class GolfTests {

	/// <summary>The wheel stops at once where it stands: 60° is a coin, 100° the head, 20° the legs.</summary>
	static string Spin(float angle)
	{
		MagicWheel wheel = Get<MagicWheel>("MagicWheel");
		wheel.minSpeed = wheel.speed;
		// The disc's local z angle is set before the click, so the angle passed in decides what
		// the wheel gives.
		Find("WheelDisc").transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));
		return Do("click MagicWheel StartWheel");
	}

	/// <summary>Play, tap when the arrow points low and again when the power is high.</summary>
	static string Aim()
	{
		string said = Do("click GameController Play");
		// The first tap needs the arrow's world z angle strictly between 9 and 40 degrees.
		// WaitUntil stops after 500 frames without failing, so an angle that is never reached
		// shows up only in later asserts.
		WaitUntil(() => Find("DirArrow").transform.rotation.eulerAngles.z is > 9 and < 40);
		said += Do("tap Clicker");
		// The second tap needs the power marker's local y above 3.
		WaitUntil(() => Find("PowMarker").transform.localPosition.y > 3);
		return said + Do("tap Clicker");
	}

	/// <summary>A whole shot: the ball meets PART, or leaves the bounds.</summary>
	static string Shoot(string part)
	{
		// A null part means a miss off the field: the ball exits Bound. Otherwise the ball hits
		// that part with the arguments 6 0, 0.2 s after the strike.
		return Aim() + Do("click Golfer ex", "wait 0.2", part == null ? "exit Bound Ball" : "hit Ball " + part + " 6 0");
	}

	[Fact]
	public void WheelGivesCoinOrTarget()
	{
		Start("Level1");
		// At 60 degrees the test expects the coin sound, the lottery achievement and one coin,
		// with Play still hidden because no target has been drawn.
		string said = Spin(60);
		Assert.Contains("sound: coin", said);
		Assert.Contains("achievement: ACHIEVEMENT_ID_LOTTERY_WINNER", said);
		Assert.Equal("1", Text("Coins"));
		Assert.False(Active("PlayButton"));
		// At 100 degrees the head becomes the target: Play shows, Spin hides, and the static
		// hitTarget reads head.
		Spin(100);
		Assert.True(Active("PlayButton"));
		Assert.False(Active("SpinButton"));
		Assert.Equal("head", GameController.hitTarget);
		// Once a target is set, spinning again must print nothing.
		Assert.Empty(Spin(20));
	}

	[Fact]
	public void ShotFliesWithDirectionPowerAndWind()
	{
		Start("Level1");
		// At 160 degrees the target is the body, as the aim_body sprite checked below shows.
		Spin(160);
		Aim();
		Assert.Equal("aim_body", Get<Image>("Aim").sprite.name);
		Assert.False(Active("TapReminder"));
		Assert.False(Active("Clicker"));
		Assert.Equal("Strike", Get<Animator>("Golfer").lastTrigger);
		// Half a second after the strike, the test expects the kick sound and the ball moving
		// right past x 1. The direction bar and power marker must have faded to zero alpha.
		Assert.Contains("sound: ball_kick", Do("click Golfer ex", "wait 0.5"));
		Assert.True(Get<Rigidbody2D>("Ball").velocity.x > 1);
		Assert.True(Find("Ball").transform.position.x > 1);
		Assert.True(Get<SpriteRenderer>("DirBar").color.a <= 0);
		Assert.True(Get<SpriteRenderer>("PowMarker").color.a <= 0);
	}

	[Fact]
	public void HitOnTargetWinsWithAllStars()
	{
		Start("Level1");
		Spin(100);
		// A head hit on the first try at Level1 expects both achievements, 20 coins, progress 1
		// and three stars for the first level.
		string said = Shoot("Head");
		Assert.Contains("achievement: ACHIEVEMENT_ID_SNIPER", said);
		Assert.Contains("achievement: ACHIEVEMENT_ID_LIKE_A_PRO", said);
		Assert.Equal("20", Text("Coins"));
		Assert.Equal(1, GameData.Progress);
		// The save is read as raw text, so the field name starsResult and its array form are part
		// of the check.
		Assert.Contains("\"starsResult\":[3,0,0]", File.ReadAllText(SaveFile));
		// The result comes about four seconds after the hit. Star1 is still hidden at that point,
		// and Star3 is shown 1.2 s later.
		Assert.Contains("sound: win", Do("wait 4.1"));
		Assert.Equal("win_window", Get<Image>("ResultBack").sprite.name);
		Assert.False(Active("Star1"));
		Do("wait 1.2");
		Assert.True(Active("Star3"));
	}

	[Fact]
	public void MissThenHitGivesOneStarFewer()
	{
		// Level2 starts with progress 3 and three stars already stored at index 1.
		Start("Level2", "{\"progress\":3,\"starsResult\":[0,3,0]}");
		Spin(20);
		// At 20 degrees the legs are the target, so hitting the body counts as the first of three
		// misses.
		Assert.Contains("miss 1 of 3", Shoot("Body"));
		Do("wait 4.1");
		// After the miss the same scene, build index 2, is loaded again.
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
		Spin(20);
		// A legs hit on the second try gives no pro achievement and 10 coins. The stored three
		// stars and progress 3 stay as they were.
		Assert.DoesNotContain("LIKE_A_PRO", Shoot("Legs"));
		Assert.Equal("10", Text("Coins"));
		Assert.Equal(3, GameData.gameData.StarsResult[1]);
		Assert.Equal(3, GameData.Progress);
	}

	[Fact]
	public void LastMissLosesAndNewEntryStartsOver()
	{
		Start("Level1");
		// Three shots that leave the bounds, each followed by the 4.1 s result delay, use up every
		// try.
		for (int i = 1; i <= 3; i++) {
			Spin(100);
			Assert.Contains("miss " + i + " of 3", Shoot(null));
			Do("wait 4.1");
		}
		Assert.True(Active("ResultWindow"));
		Assert.Equal("lose_window", Get<Image>("ResultBack").sprite.name);
		// A loss leaves progress at 0 and no stars for Level1.
		Assert.Equal(0, GameData.Progress);
		Assert.Equal(0, GameData.gameData.StarsResult[0]);
		// Retrying level 1 must allow a three-star win, so the misses of the lost round are not
		// carried over.
		Do("click RetryButton SelectLevel 1", "wait 0.2");
		Spin(100);
		Assert.Contains("win with 3 stars", Shoot("Head"));
	}

	[Fact]
	public void BallThatStopsIsAMiss()
	{
		Start("Level1");
		Spin(100);
		// Both taps come straight after Play, without waiting for the arrow or the power. The test
		// expects the ball to count as a miss within 0.1 s.
		Do("click GameController Play", "tap Clicker", "tap Clicker", "click Golfer ex");
		Assert.Contains("miss 1 of 3", Do("wait 0.1"));
		// After that miss, a later exit or head hit prints no second miss.
		Assert.DoesNotContain("miss", Do("exit Bound Ball", "hit Ball Head 6 0"));
	}

	[Fact]
	public void CharacterReactsToTheBall()
	{
		Start("Level1");
		Spin(100);
		Shoot("Head");
		// After the head shot, the body's gravity scale should be 0.75 and the head's drag 26.
		Assert.Equal(.75f, Get<Rigidbody2D>("Body").gravityScale);
		Assert.Equal(26f, Get<Rigidbody2D>("Head").drag, 3);
		// A later ball hit on the legs gives them the same 0.75 gravity scale.
		Do("hit Ball Legs 8 0");
		Assert.Equal(.75f, Get<Rigidbody2D>("Legs").gravityScale);
		Do("wait 1.5");
		// After 1.5 s the camera's x matches the head's x.
		Assert.Equal(Find("Head").transform.position.x, Find("Main Camera").transform.position.x, 3);
		// A fresh level checks that the Box hitting the legs has the same effect as the ball.
		Start("Level1");
		Do("hit Box Legs 3 0");
		Assert.Equal(.75f, Get<Rigidbody2D>("Legs").gravityScale);
	}

	[Fact]
	public void CoinsCollectedInFlightOnce()
	{
		Start("Level1");
		// Entering the same coin twice prints nothing the second time and keeps the count at 1.
		// The coin is hidden within 1.1 s.
		Assert.Contains("sound: coin", Do("enter Coin1 Ball"));
		Assert.Empty(Do("enter Coin1 Ball"));
		Assert.Equal("1", Text("Coins"));
		Do("wait 1.1");
		Assert.False(Active("Coin1"));
	}

	[Fact]
	public void SceneryAndProps()
	{
		Start("Level1");
		float platform = Find("Platform").transform.position.y;
		// Within a second the platform has moved down. A hit with arguments 1 0 on the box prints
		// no sound, where 5 0 gives box_hit.
		Assert.Empty(Do("wait 1", "hit Ball Box 1 0"));
		Assert.True(Find("Platform").transform.position.y < platform);
		Assert.NotEqual(0, Find("WindWheel").transform.rotation.eulerAngles.z);
		Assert.True(Find("Lift").transform.position.y > 0);
		Assert.Contains("sound: box_hit", Do("hit Ball Box 5 0"));
		Assert.Contains("sound: barrel_hit", Do("hit Ball Barrel 5 0"));
		Assert.Contains("sound: ouch", Do("hit Ball Legs 5 0"));
		Assert.Equal("Foreground", Get<UnityEngine.Renderer>("Sparks").sortingLayerName);
		// Pressing the button sets the animator's pressed flag. Two seconds later there is an
		// explosion, the platform stops, the box is thrown, and a second after that Gear is
		// hidden.
		Do("enter PressButton Ball");
		Assert.True(Get<Animator>("PressButton").GetBool("pressed"));
		platform = Find("Platform").transform.position.y;
		Assert.Contains("sound: explosion", Do("wait 2"));
		Assert.Equal(platform, Find("Platform").transform.position.y);
		Assert.NotEqual(Vector2.zero, Get<Rigidbody2D>("Box").velocity);
		Do("wait 1");
		Assert.False(Active("Gear"));
	}

	[Fact]
	public void CameraAndParallaxFollowTheBall()
	{
		Start("Level1");
		// Cloud1's starting x is kept so the test can check that it drifts right while the
		// backgrounds move left and the camera follows the ball.
		float cloud = Find("Cloud1").transform.position.x;
		Spin(100);
		Aim();
		Do("click Golfer ex", "wait 1");
		Assert.Equal(Find("Ball").transform.position.x, Find("Main Camera").transform.position.x, 3);
		Assert.True(Find("Backgrounds").transform.position.x < 0);
		Assert.True(Find("Cloud1").transform.position.x > cloud);
	}

	[Fact]
	public void LeaveOrReplayLevel()
	{
		Start("Level3");
		// The menu button with index 0 plays the click, and 0.2 s later the Start scene is active.
		Assert.Contains("sound: click", Do("click MenuButton SelectLevel 0"));
		Do("wait 0.2");
		Assert.Equal("Start", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void KeySSavesScreenshot()
	{
		Start("Level1");
		// Holding S for 0.1 s should log ScreenShotDone and write Screenshot1.png into the data
		// folder.
		Assert.Contains("ScreenShotDone", Do("key S", "wait 0.1", "release S"));
		Assert.True(File.Exists(Path.Combine(DataPath, "Screenshot1.png")));
	}
}
