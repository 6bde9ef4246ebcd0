/*
 * Drives the example levels through Play's text commands, one test per job, and checks what the
 * host reports back. Each test starts from Play.Fresh, which stores the given best score and zero
 * currency before building a Host on the level. Host.Do runs its commands in order and returns
 * their joined output, and it fails the test if any answer contains "can't follow". Get and Vector
 * read one value back. Several frame counts sit just past a change of a timer or sprite, so
 * altering one can move a check to the wrong side of that change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each job of shared/JOBS.md, in its order.</summary>
public class JobTests
{
	[Fact]
	public void SelectCarouselShowsOneItemAndWrapsAtBothEnds()
	{
		var host = Play.Fresh();
		// Joins the name of every item whose activeSelf is True, so two items shown at once would
		// give "Item1,Item2" and fail instead of passing.
		string Shown() => string.Join(",", new[] { "Item1", "Item2", "Item3" }.Where(i => host.Get(i + ".activeSelf") == "True"));

		Assert.Equal("Item1", Shown());
		// Left from Item1 wraps to the last item, and right from Item3 wraps back to Item1; the
		// final step checks plain forward movement.
		host.Do("call TrainSelect.SwitchLeft");
		Assert.Equal("Item3", Shown());
		host.Do("call TrainSelect.SwitchRight");
		Assert.Equal("Item1", Shown());
		host.Do("call TrainSelect.SwitchRight");
		Assert.Equal("Item2", Shown());
	}

	[Fact]
	public void LoadDressesTheDragonAndShowsTheGameScreen()
	{
		var host = Play.Fresh();
		// One step right selects the second item before Load, and the Green material is expected
		// after that; the single frame lets the game screen report.
		host.Do("call TrainSelect.SwitchRight", "call TrainSelect.Load");
		var screen = host.Do("frames 1");

		Assert.Equal("Green", host.Get("Dragon.material"));
		Assert.Contains("screen: GameScreen | time scale 1", screen);
		Assert.Contains("LTAtext=LTA | JumpText=jump", screen);
		// RGBA(1, 0.8, 0, 1) is the LTA label's highlight colour at the start of a session; the
		// timer test expects it back at white once the LTA text goes.
		Assert.Equal("RGBA(1, 0.8, 0, 1)", host.Get("LTA.color"));
	}

	[Fact]
	public void SessionTimerCountsDownDropsTheHighlightAndEndsTheGame()
	{
		var host = Play.Fresh(storedBest: 7);
		// 296 seconds shows as 4:55 after 30 frames because SecondsToTime truncates; 31 more
		// frames pass the point where the LTA text is dropped.
		host.Do("call TrainSelect.Load", "set TrainSelect.gameSessionLong 296");

		Assert.Contains("SessionTimer=4:55 | LTAtext=LTA", host.Do("frames 30"));
		var screen = host.Do("frames 31");
		Assert.DoesNotContain("LTAtext", screen);
		Assert.Equal("RGBA(1, 1, 1, 1)", host.Get("LTA.color"));

		// A session length of 0.01 runs out within two frames; this session scored 0, so the end
		// screen must keep the stored best of 7.
		host.Do("set TrainSelect.gameSessionLong 0.01");
		screen = host.Do("frames 2");
		Assert.Contains("EndScreen | time scale 0", screen);
		Assert.Contains("Score=0 | Best=7", screen);
		Assert.Contains("stored: BestScore=7 Currency=7", screen);
	}

	/// <summary>
	/// The two 3D space types show Car2 with the camera at x 3.0, the 2D type shows Inside2 at x
	/// 0.0, and the one-car controller moves the 3D camera to x -3.0.
	/// </summary>
	[Theory]
	[InlineData("space3D", false, "Car2", "3.0")]
	[InlineData("space2D_and_space3D", false, "Car2", "3.0")]
	[InlineData("space2D", false, "Inside2", "0.0")]
	[InlineData("space3D", true, "Car2", "-3.0")]
	public void OpenStartsARunInEachSpaceType(string space, bool oneCar, string shown, string cameraX)
	{
		var host = Play.Fresh();
		// Open 1 selects the second car, hence Car2 and Inside2 in the cases above.
		host.Do("set TrainGame.spaceType " + space, "set TrainGame.isOneCarController " + oneCar, "call TrainGame.Open 1");
		var screen = host.Do("frames 1");

		Assert.Equal("True", host.Get(shown + ".activeSelf"));
		Assert.Contains("MainCamera at (" + cameraX + ", 3.2, -5.7)", screen);
		Assert.Contains("time scale 1", screen);
		Assert.Contains("Distance=", screen);
		// With no game type set, only the distance readout is expected: neither the countdown
		// timer nor the checkpoint distance may appear.
		Assert.DoesNotContain("Timer=", screen);
		Assert.DoesNotContain("ToCheckpoint=", screen);

		host.Do("call TrainGame.Close");
		// Close must deactivate the 3D scene root.
		Assert.Equal("False", host.Get("Scene3D.activeSelf"));
	}

	[Fact]
	public void EngineIn2DStartsTheCarAfterTheStartClip()
	{
		var host = Play.Fresh();
		host.Do("set TrainGame.spaceType space2D", "call TrainGame.Open 0", "call TrainGame.Engine");
		// After 85 frames the engine start sound has played and the lever sprite has changed, but
		// Car1 is still hidden; seven more frames must show it with time running.
		var screen = host.Do("frames 85");

		Assert.Contains("Lever=lever on", screen);
		Assert.Contains("sounds: engine start\n", screen);
		Assert.Equal("False", host.Get("Car1.activeSelf"));
		Assert.Contains("time scale 1", host.Do("frames 7"));
		Assert.Equal("True", host.Get("Car1.activeSelf"));
	}

	[Fact]
	public void CountdownShowsItsSpritesAndSoundsInTurnBeforeTheRun()
	{
		var host = Play.Fresh();
		host.Do("set TrainGame.isCountdown true", "set TrainGame.gameType CollectedItem", "call TrainGame.Open 0");

		// After two frames the timer text is empty and the countdown shows 3 with one beep; 12
		// frames in, the sprite is mid-step, with its x scale between 1.1 and 1.9.
		var screen = host.Do("frames 2");
		Assert.Contains("Timer= | Countdown=3", screen);
		Assert.Contains("sounds: beep\n", screen);
		host.Do("frames 10");
		Assert.InRange(host.Vector("Countdown.localScale").x, 1.1f, 1.9f);

		// Each later digit appears after about 60 more frames, each with its own beep.
		Assert.Contains("Countdown=2", screen = host.Do("frames 50"));
		Assert.Contains("sounds: beep\n", screen);
		Assert.Contains("Countdown=1", screen = host.Do("frames 60"));
		Assert.Contains("sounds: beep\n", screen);
		// The reset button stays hidden through the countdown and appears at GO, when the
		// 59-second timer starts; 60 frames later the countdown text is gone.
		Assert.Equal("False", host.Get("ResetButton.activeSelf"));
		Assert.Contains("Timer=00:59 | Countdown=GO", screen = host.Do("frames 60"));
		Assert.Contains("sounds: go\n", screen);
		Assert.Equal("True", host.Get("ResetButton.activeSelf"));
		Assert.DoesNotContain("Countdown=", host.Do("frames 60"));
	}

	[Fact]
	public void LimitedFuelCountsMetresBurnsFuelAndEndsWhenItRunsOut()
	{
		var host = Play.Fresh();
		// Speed 30 for 60 frames shows 29 m, truncated to whole metres, and the fuel value has
		// fallen to 0.66.
		host.Do("call TrainGame.Open 0", "set Car1.speed 30");
		var screen = host.Do("frames 60");

		Assert.Contains("Distance=29 m", screen);
		Assert.Contains("Fuel=0.66", screen);
		host.Do("call TrainGame.IncraseFuelValue");
		// Refuelling must bring the value to about 1; the accepted range is loose on both sides.
		Assert.InRange(float.Parse(host.Get("TrainGame.fuelValue")), 0.95f, 1.06f);

		// A decrease factor of 100 empties the tank within six frames; the currency paid out must
		// equal the distance shown, both read with Play.Shown.
		host.Do("set TrainGame.factorFuelDecrease 100");
		screen = host.Do("frames 6");
		Assert.Contains("EndScreen | time scale 0", screen);
		Assert.Equal(Play.Shown(screen, "Distance"), Play.Shown(screen, "Currency"));
	}

	[Fact]
	public void CollectedItemsCountAndTheTimerEndsTheGame()
	{
		var host = Play.Fresh();
		host.Do("set TrainGame.gameType CollectedItem", "set TrainGame.timeToGameOver 2", "call TrainGame.Open 0");
		// Three pickups before any frame count as score 3, and they become currency 3 when the
		// 2-second timer runs out about 125 frames later.
		host.Do("call TrainGame.IncraseCountPickUpItems", "call TrainGame.IncraseCountPickUpItems", "call TrainGame.IncraseCountPickUpItems");

		var screen = host.Do("frames 2");
		Assert.Contains("Timer=00:01", screen);
		Assert.Contains("Score=3", screen);
		screen = host.Do("frames 125");
		Assert.Contains("EndScreen | time scale 0", screen);
		Assert.Contains("Timer=00:00", screen);
		Assert.Contains("Currency=3", screen);
	}

	[Fact]
	public void CheckpointsLeadTheCarAndTheLastOneEndsTheGame()
	{
		var host = Play.Fresh();
		host.Do("set TrainGame.gameType Checkpoints", "set TrainGame.isIncraseTimer true", "call TrainGame.Open 0");
		// 91 frames give a stopwatch of 00:01 with 63 m left to the first checkpoint, and the
		// arrow's yaw of 18.4 points at it.
		var screen = host.Do("frames 91");

		Assert.Contains("ToCheckpoint=63 m | Stopwatch=00:01", screen);
		Assert.Equal("(0.0, 18.4, 0.0)", host.Get("Arrow.localEulerAngles"));

		// Passing Checkpoint1 hides it, shows Checkpoint2 and turns the arrow toward it; passing
		// the last two ends the run with 200 currency.
		host.Do("call TrainGame.NextCheckpoint Checkpoint1", "frames 1");
		Assert.Equal("False", host.Get("Checkpoint1.activeSelf"));
		Assert.Equal("True", host.Get("Checkpoint2.activeSelf"));
		Assert.Equal("(0.0, 351.9, 0.0)", host.Get("Arrow.localEulerAngles"));

		screen = host.Do("call TrainGame.NextCheckpoint Checkpoint2", "call TrainGame.NextCheckpoint Checkpoint3", "frames 1");
		Assert.Contains("EndScreen | time scale 0", screen);
		Assert.Contains("Currency=200", screen);
	}

	[Fact]
	public void HudFollowsTheCarEachFrame()
	{
		var host = Play.Fresh();
		host.Do("call TrainGame.Open 0", "set Car1.speed 20");
		var screen = host.Do("frames 31");

		// Speed 20 shows 72 km/h (20 × 3.6) in gear 3, and the score tracks distance; reversing at
		// -5 shows the magnitude, 18 km/h, with gear R.
		Assert.Contains("Speed=72 km/h | Gear=3", screen);
		Assert.Equal(Play.Shown(screen, "Distance"), Play.Shown(screen, "Score"));
		host.Do("set Car1.speed -5");
		Assert.Contains("Speed=18 km/h | Gear=R", host.Do("frames 1"));
	}

	[Fact]
	public void GameOverHidesTheCarsSavesPaysAndFreezesTime()
	{
		var host = Play.Fresh();
		// The arrow is visible during a checkpoint run, so its hiding at GameOver is checked; this
		// short run stores best score 1 and pays no currency.
		host.Do("set TrainGame.gameType Checkpoints", "set TrainGame.isIncraseTimer true", "call TrainGame.Open 0", "frames 91");
		Assert.Equal("True", host.Get("Arrow.activeSelf"));
		host.Do("call TrainGame.GameOver");
		var screen = host.Do("frames 1");

		Assert.Equal("False", host.Get("Car1.activeSelf"));
		Assert.Equal("False", host.Get("Arrow.activeSelf"));
		Assert.Contains("EndScreen | time scale 0", screen);
		Assert.Contains("stored: BestScore=1 Currency=0", screen);
	}

	[Fact]
	public void CameraToggleSwitchesBetweenInsideAndFollowViews()
	{
		var host = Play.Fresh();
		host.Do("call TrainGame.Open 0", "call TrainGame.ChengeCameraState");

		// The inside view fixes the camera at (0, 1.2, 0.3) and shows Inside1. The follow view's
		// culling mask, 5121, has bit 1024 set on top of the inside view's 4097.
		Assert.Equal("Fixed", host.Get("MainCamera.mode"));
		Assert.Equal("4097", host.Get("MainCamera.cullingMask"));
		Assert.Equal("True", host.Get("Inside1.activeSelf"));
		Assert.Contains("MainCamera at (0.0, 1.2, 0.3)", host.Do("frames 1"));

		host.Do("call TrainGame.ChengeCameraState");
		Assert.Equal("SmoothFollow", host.Get("MainCamera.mode"));
		Assert.Equal("5121", host.Get("MainCamera.cullingMask"));
		Assert.Equal("False", host.Get("Inside1.activeSelf"));
	}

	[Fact]
	public void ResetCarLeverSpriteAndBots()
	{
		var host = Play.Fresh();
		// ResetCar must stop the car at once, with no frame in between.
		host.Do("call TrainGame.Open 0", "set Car1.speed 20", "call TrainGame.ResetCar");
		Assert.Equal("0", host.Get("Car1.speed"));

		host.Do("call TrainGame.SetLeverSprite Countdown");
		Assert.Equal("Countdown", host.Get("TrainGame.keySprite"));

		var bots = new HashSet<string>();
		// Sixty draws must give both bot prefabs and nothing else; the set is sorted because a
		// HashSet has no order.
		for (int i = 0; i < 60; i++) bots.Add(host.Do("call TrainGame.GetRandomBotPrefab").Trim());
		Assert.Equal(new[] { "BotBus", "BotTruck" }, bots.OrderBy(b => b));
	}

	[Fact]
	public void WaypointMarkersAreHiddenOutsideDebugMode()
	{
		var host = Play.Fresh();

		// A fresh Game level, with no command run, must already have both markers disabled.
		Assert.Equal("False", host.Get("Waypoint1.enabled"));
		Assert.Equal("False", host.Get("Waypoint2.enabled"));
	}

	[Fact]
	public void RecordsAndCurrencyAreStored()
	{
		var host = Play.Fresh();
		// 62 frames at speed 30 give a score of 30, which SaveRecords stores; the two rewards of 5
		// add up to currency 10.
		host.Do("call TrainGame.Open 0", "set Car1.speed 30", "frames 62", "call BestScore.SaveRecords");
		host.Do("call RewardedVideo.AddCurrency 5", "call RewardedVideo.AddCurrency 5");

		Assert.Contains("stored: BestScore=30 Currency=10", host.Screen());
	}

	[Fact]
	public void HelicopterLiftsAndTurns()
	{
		var host = Play.Fresh("KeyBoardControl");
		// Holding E with full Horizontal input for 60 frames must lift the helicopter above y 12
		// and turn it between 10 and 90 degrees; both inputs are released afterwards.
		host.Do("key E", "axis Horizontal 1", "frames 60", "release E", "axis Horizontal 0");

		Assert.True(host.Vector("Helicopter.position").y > 12);
		Assert.InRange(host.Vector("Helicopter.localEulerAngles").y, 10, 90);
	}

	[Fact]
	public void FollowCameraClosesOnItsPointAndLooksAtTheTarget()
	{
		var host = Play.Fresh("KeyBoardControl");
		// From (0, 15, -40), one frame moves the camera a thirtieth of a 25-unit gap in z, and its
		// pitch must equal the angle down to the target.
		host.Do("set MainCamera.position 0,15,-40", "frames 1");
		var target = host.Vector("Helicopter.position");
		var camera = host.Vector("MainCamera.position");

		float lookDown = Mathf.Rad2Deg * MathF.Atan2(camera.y - target.y, target.z - camera.z);
		Assert.Equal(-40 + 25 / 30f, camera.z, 1);
		Assert.Equal(lookDown, host.Vector("MainCamera.localEulerAngles").x, 0);

		// With smoothRotation on and the pitch zeroed, one frame may turn only an eighth to a
		// quarter of the way to that angle.
		host.Do("set MainCamera.smoothRotation true", "set MainCamera.localEulerAngles 0,0,0", "frames 1");
		Assert.InRange(host.Vector("MainCamera.localEulerAngles").x, lookDown / 8, lookDown / 4);
	}

	[Fact]
	public void SceneChangeButtonLoadsTheOtherScheme()
	{
		var host = Play.Fresh("KeyBoardControl");
		// The button names the other scheme, and clicking it loads that scheme's level, so the
		// label flips in both directions.
		Assert.Contains("button: Change Mouse Type", host.Do("frames 1"));

		host.Do("click Change Mouse Type", "frames 1");
		Assert.Equal("MouseControl", host.level);
		Assert.Contains("button: Change KeyBoard Type", host.Do("frames 1"));

		host.Do("click Change KeyBoard Type", "frames 1");
		Assert.Equal("KeyBoardControl", host.level);
	}
}
