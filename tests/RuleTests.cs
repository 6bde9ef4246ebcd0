/*
 * Checks the rules the job tests rest on: how the fuel gauge is clamped and mapped, which
 * checkpoint counts, that the engine starts only once, how timers truncate and end, how the
 * throttle maps, and how the best score is kept. Each test builds its own host through Play.Fresh,
 * and the last also builds a second one.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests
{
	[Fact]
	public void FuelSliderIsMappedIntoTheHelpMarginsAndFuelAboveOneIsClamped()
	{
		var host = Play.Fresh();
		host.Do("call TrainGame.Open 0", "set Car1.speed 30", "frames 2");
		// The slider maps fuel into its margins: 0.995 × 0.8 + 0.1 = 0.896 with the default margin
		// of 0.1, and 0.995 × 0.5 + 0.25 = 0.7475 once the margin is 0.25. Fuel set to 1.5 is
		// clamped to 1 and shows the same 0.896 after a frame.
		Assert.Equal(0.995f * 0.8f + 0.1f, float.Parse(host.Get("Fuel.value")), 3);

		host.Do("set TrainGame.fuelValue 1.5", "frames 1");
		Assert.Equal("1", host.Get("TrainGame.fuelValue"));
		Assert.Equal(0.995f * 0.8f + 0.1f, float.Parse(host.Get("Fuel.value")), 3);

		host.Do("set TrainGame.helpFactorFuelSlider 0.25", "frames 1");
		Assert.Equal(0.995f * 0.5f + 0.25f, float.Parse(host.Get("Fuel.value")), 3);
	}

	[Fact]
	public void NextCheckpointIgnoresAllButTheCurrentTarget()
	{
		var host = Play.Fresh();
		host.Do("set TrainGame.gameType Checkpoints", "set TrainGame.isIncraseTimer true", "call TrainGame.Open 0", "frames 2");
		// Checkpoints passed out of order must change nothing: the index stays 0, the first
		// checkpoint stays active and the run goes on.
		host.Do("call TrainGame.NextCheckpoint Checkpoint3", "call TrainGame.NextCheckpoint Checkpoint2", "frames 1");

		Assert.Equal("0", host.Get("TrainGame.nextCheckpointIndex"));
		Assert.Equal("True", host.Get("Checkpoint1.activeSelf"));
		Assert.Equal("True", host.Get("TrainGame.isStart"));
	}

	[Fact]
	public void EngineActsOnlyOnceAndStartsTheDummyForOneCarController()
	{
		var host = Play.Fresh();
		host.Do("set TrainGame.spaceType space2D", "set TrainGame.isOneCarController true", "call TrainGame.Open 0", "call TrainGame.Engine");
		Assert.Contains("sounds: engine start\n", host.Do("frames 60"));

		host.Do("call TrainGame.Engine");
		// A second Engine call plays no sound, and the one-car controller shows CarDummy while
		// Car1 stays hidden.
		Assert.Contains("sounds: \n", host.Do("frames 32"));
		Assert.Equal("True", host.Get("CarDummy.activeSelf"));
		Assert.Equal("False", host.Get("Car1.activeSelf"));
	}

	[Fact]
	public void TimersTruncateToWholeSecondsAndTheCountdownEndsOnTheFirstFrameNotAboveZero()
	{
		// 125.7 s gives 2:05 and 59.99 s gives 0:59, because fractions are dropped, not rounded.
		Assert.Equal("2:05", TrainSelect.SecondsToTime(125.7f));
		Assert.Equal("0:59", TrainSelect.SecondsToTime(59.99f));

		var host = Play.Fresh();
		host.Do("set TrainGame.gameType CollectedItem", "set TrainGame.timeToGameOver 61", "call TrainGame.Open 0");
		Assert.Contains("Timer=01:00", host.Do("frames 2"));

		// With 0.01 s left, one frame shows 00:00 but the run goes on; the next frame, the first
		// not above zero, ends it.
		host.Do("set TrainGame.timeInSeconds 0.01");
		Assert.Contains("Timer=00:00", host.Do("frames 1"));
		Assert.Equal("True", host.Get("TrainGame.isStart"));
		host.Do("frames 1");
		Assert.Equal("False", host.Get("TrainGame.isStart"));

		host = Play.Fresh();
		host.Do("set TrainGame.gameType Checkpoints", "set TrainGame.isIncraseTimer true", "call TrainGame.Open 0", "frames 1");
		// Counting up from 59.9, the first frame shows 00:59 and 01:00 follows within six more.
		host.Do("set TrainGame.timeInSeconds 59.9");
		Assert.Contains("Stopwatch=00:59", host.Do("frames 1"));
		Assert.Contains("Stopwatch=01:00", host.Do("frames 6"));
	}

	[Fact]
	public void ThrottleMapsTheScrollbarAndTheEngineKeyToggles()
	{
		var host = Play.Fresh("KeyBoardControl");
		// The pairs run in this order on one host, each setting the scrollbar and calling Throtlle
		// before UpDown is read.
		foreach (var (value, upDown) in new[] { ("0.8", "0.8"), ("0.3", "-0.3"), ("0", "-1"), ("0.5", "-1") })
		{
			host.Do("set Throttle.value " + value, "call Helicopter.Throtlle");
			Assert.Equal(upDown, host.Get("Helicopter.UpDown"));
		}

		// Pressing R turns the engine off, after which the helicopter falls faster than 4 per
		// second; a new press turns it back on.
		host.Do("key R", "frames 2");
		Assert.Equal("False", host.Get("Helicopter.EngineTurnOnOff"));
		host.Do("frames 30");
		Assert.True(host.Vector("Helicopter.velocity").y < -4);

		host.Do("release R", "key R", "frames 1", "release R");
		Assert.Equal("True", host.Get("Helicopter.EngineTurnOnOff"));
	}

	[Fact]
	public void BestScoreIsKeptAcrossEndGamesResetToZero()
	{
		var host = Play.Fresh(storedBest: 10);
		host.Do("call TrainSelect.Load", "call TrainGame.Open 0", "set Car1.speed 30");
		// A run scoring 30 beats the stored 10 at once. A later zero-score session keeps 30, and a
		// new host reads it back from storage.
		Assert.Contains("Score=30 | Best=30", host.Do("frames 62"));

		host.Do("set Car1.speed 0", "set TrainSelect.gameSessionLong 0.01");
		var screen = host.Do("frames 2");
		Assert.Contains("Score=0 | Best=30", screen);
		Assert.Contains("stored: BestScore=30 Currency=10", screen);

		Assert.Contains("Best=30", new Host("Game").Screen());
	}
}
