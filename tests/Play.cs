using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine's statics (time, input, storage) are shared, as in one running game.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays a level of the start (example/) with the player's commands.</summary>
internal static class Play
{
	/// <summary>A fresh install, with the given best score stored, started on the level.</summary>
	public static Host Fresh(string level = "Game", int storedBest = 0)
	{
		PlayerPrefs.SetInt("BestScore", storedBest);
		PlayerPrefs.SetInt("Currency", 0);
		return new Host(level);
	}

	public static string Do(this Host host, params string[] commands)
	{
		var output = string.Concat(commands.Select(host.Run));
		Assert.DoesNotContain("can't follow", output);
		return output;
	}

	public static string Get(this Host host, string path) => host.Do("get " + path).Split(" = ")[1].TrimEnd();

	public static Vector3 Vector(this Host host, string path)
	{
		var xyz = host.Get(path).Trim('(', ')').Split(", ").Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
		return new Vector3(xyz[0], xyz[1], xyz[2]);
	}

	/// <summary>A number that the screen shows, such as "Currency=12" or "Distance=29 m".</summary>
	public static int Shown(string screen, string name) => int.Parse(Regex.Match(screen, name + "=(-?\\d+)").Groups[1].Value);
}
