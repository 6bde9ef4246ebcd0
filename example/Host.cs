// The start: plays the Unity engine's part for the project's scripts, and no more. It builds a level's
// objects as its scene would hold them (art and sounds are blank placeholders), sends the scripts their
// messages frame by frame and passes on the player's commands, one a line (README.md lists them).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using EVP;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class Host
{
	/// <summary>
	/// The level now built. Frame compares Application.loadedLevelName with it to see whether a
	/// script asked for another level.
	/// </summary>
	public string level;
	private readonly List<GameObject> objects = new List<GameObject>();
	/// <summary>
	/// Scaled time not yet used up by fixed steps. It carries over from frame to frame, and Load
	/// does not reset it.
	/// </summary>
	private float fixedTime;

	public static void Main(string[] args)
	{
		// With no argument the Game level is built.
		var host = new Host(args.Length > 0 ? args[0] : "Game");
		// The player sees the starting screen once before typing anything; after that, only what
		// each command returns.
		Console.Write(host.Screen());
		for (string line; (line = Console.ReadLine()) != null;)
		{
			Console.Write(host.Run(line));
		}
	}

	/// <summary>A fresh start of the engine with that level.</summary>
	public Host(string level)
	{
		// Only the constructor resets the time scale, because Time is static. A level loaded from
		// Frame keeps whatever scale the scripts left.
		Time.timeScale = 1;
		Load(level);
	}

	public void Load(string name)
	{
		// This resets the static state that the stubs share with the host. Held keys, axes and
		// PlayerPrefs are not cleared, so records and held input survive a level change.
		objects.Clear();
		AudioSource.played.Clear();
		GUI.shown = null;
		// Setting loadedLevelName to the same name keeps Frame from loading the level again
		// straight away.
		level = Application.loadedLevelName = name;

		if (name == "Game") BuildGame();
		else if (name == "KeyBoardControl" || name == "MouseControl") BuildFlight(name == "MouseControl");
		else throw new ArgumentException("no level " + name + "; the levels are Game, KeyBoardControl and MouseControl");

		// Every active object gets Awake before any gets Start. Objects built inactive get neither
		// message now, and do not get them later when activated either.
		Send("Awake");
		Send("Start");
	}

	/// <summary>One frame of 1/60 s: the fixed steps that are due with the physics, then Update and OnGUI.</summary>
	public void Frame()
	{
		// A frame is always 1/60 s of real time; Time.deltaTime scales it by timeScale.
		Time.unscaledDeltaTime = 1 / 60f;

		// Fixed steps catch up with scaled time. At time scale 1, the first frame adds 0.0167 and
		// takes no step; the second reaches 0.0333, takes one 0.02 step and keeps 0.0133. That
		// gives about five steps every six frames. At time scale 0 there are none.
		for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
		{
			// FixedUpdate runs before the bodies move, so forces that scripts add in it act in
			// this same step; Step then clears them.
			Send("FixedUpdate");
			foreach (var body in Active().Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null))
			{
				body.Step(Time.fixedDeltaTime);
			}
		}

		Send("Update");
		Send("OnGUI");
		// This comes after Update and OnGUI, so GetKeyDown is true for exactly one frame after a
		// "key" command.
		Input.EndFrame();
		// A click counts only in the next frame's OnGUI, where GUI.Button compares each button's
		// text with it.
		GUI.clicked = null;

		// Application.LoadLevel only records the name. The new level is built here, after every
		// message of the frame has been sent.
		if (Application.loadedLevelName != level)
		{
			Load(Application.loadedLevelName);
		}
	}

	public string Run(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);

		try
		{
			// An empty line has no words[0]. The IndexOutOfRangeException is caught below and
			// reported like any other failure.
			switch (words[0])
			{
				case "frames":
					// "frames 0" or a negative count runs no frame but still returns the screen.
					for (int i = int.Parse(words[1]); i > 0; i--) Frame();
					return Screen();
				case "key":
				case "release":
					// The key name must match a KeyCode member. For example, "key W" holds W until
					// "release W".
					Input.SetKey(Enum.Parse<KeyCode>(words[1]), words[0] == "key");
					return "";
				case "axis":
					// The invariant culture means a value like 0.5 is always written with a dot.
					Input.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
					return "";
				case "click":
					// Everything after the word click is used, so a button text with spaces
					// survives: "click Play again" gives "Play again".
					GUI.clicked = line.Substring(line.IndexOf("click") + 5).Trim();
					return "";
				case "call":
					// The single argument word goes to every parameter, converted to each
					// parameter's type. A method with no parameters ignores it. Naming a field or
					// property here fails the cast and is reported.
					var (script, found) = Member(words[1]);
					var method = (MethodInfo)found;
					var result = method.Invoke(script, method.GetParameters().Select(p => Value(words[2], p.ParameterType)).ToArray());
					return method.ReturnType == typeof(void) ? "" : result + "\n";
				case "set":
				case "get":
					var (target, member) = Member(words[1]);
					var field = member as FieldInfo;
					var property = member as PropertyInfo;
					// The type is needed only to convert the text for "set".
					var type = field?.FieldType ?? property.PropertyType;

					if (words[0] == "get") return words[1] + " = " + (field?.GetValue(target) ?? property.GetValue(target)) + "\n";
					if (field != null) field.SetValue(target, Value(words[2], type));
					else property.SetValue(target, Value(words[2], type));
					return "";
			}
		}
		catch (Exception e)
		{
			// Reflection wraps an exception thrown inside the invoked method or accessor;
			// unwrapping reports the script's own exception.
			e = e is TargetInvocationException ? e.InnerException : e;
			return "can't follow \"" + line + "\": " + e.GetType().Name + ": " + e.Message + "\n";
		}

		// Reached only when the first word matches no case of the switch.
		return "can't follow \"" + line + "\": no such command\n";
	}

	/// <summary>What the player sees: the screens, labels, sprites, bodies and cameras shown, the sounds since the last look, the stored records.</summary>
	public string Screen()
	{
		var lines = new List<string>();

		if (level == "Game")
		{
			// This lists the containers whose own flag is on, whatever their parents are.
			lines.Add("screen: " + string.Join(", ", new[] { "SelectScreen", "GameScreen", "EndScreen" }.Where(n => Find(n).activeSelf)) + " | time scale " + Time.timeScale);
		}

		var shown = new List<string>();

		// Each matching component adds its own entry, so an object holding both a Rigidbody and a
		// Camera would be listed twice.
		foreach (var go in Active())
		{
			foreach (var component in go.components)
			{
				switch (component)
				{
					case UILabel label: shown.Add(go.name + "=" + label.text); break;
					case UISlider slider: shown.Add(go.name + "=" + slider.value.ToString("0.00", CultureInfo.InvariantCulture)); break;
					case UI2DSprite sprite: shown.Add(go.name + "=" + sprite.sprite2D); break;
					case Rigidbody _:
					case Camera _: shown.Add(go.name + " at " + go.transform.position + " turned " + go.transform.rotation); break;
				}
			}
		}

		lines.Add("shows: " + string.Join(" | ", shown));
		lines.Add("sounds: " + string.Join(", ", AudioSource.played));
		// Clearing here means each screen shows only the sounds played since the previous one.
		AudioSource.played.Clear();
		// A key never stored reads as 0.
		lines.Add("stored: BestScore=" + PlayerPrefs.GetInt("BestScore") + " Currency=" + PlayerPrefs.GetInt("Currency"));

		if (GUI.shown != null)
		{
			lines.Add("button: " + GUI.shown);
		}

		return string.Join("\n", lines) + "\n";
	}

	private IEnumerable<GameObject> Active() => objects.Where(o => o.activeInHierarchy);

	private void Send(string message)
	{
		// The snapshot is taken before any script runs. An object a script activates during this
		// pass does not get the message now, and one deactivated during the pass still does.
		foreach (var go in Active().ToList())
		{
			go.SendMessage(message);
		}
	}

	/// <summary>
	/// With duplicate names, the first object made wins.
	/// </summary>
	private GameObject Find(string name) => objects.Find(o => o.name == name) ?? throw new ArgumentException("no object " + name);

	/// <summary>OBJECT.MEMBER: the first of the object and its components that has that member.</summary>
	private (object, MemberInfo) Member(string path)
	{
		// The path splits at the first dot only: "TrainGame.car" names object TrainGame and member
		// car. A path with no dot has no parts[1], and that failure is reported by Run.
		var parts = path.Split('.', 2);
		var go = Find(parts[0]);

		// The GameObject is searched first, then its components in the order added, with Transform
		// always first. So "MainCamera.enabled" in Game finds the Camera before the
		// VehicleCameraController.
		foreach (var target in new object[] { go }.Concat(go.components))
		{
			// GetMember looks for members of any kind, and the first one returned is used.
			var member = target.GetType().GetMember(parts[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault();
			if (member != null) return (target, member);
		}

		throw new ArgumentException("no member " + path);
	}

	private object Value(string text, Type type)
	{
		if (type.IsEnum) return Enum.Parse(type, text);
		if (type == typeof(GameObject)) return Find(text);
		// The component is looked up on the named object, giving null if it has none.
		if (typeof(Component).IsAssignableFrom(type)) return Find(text).GetComponent(type);
		if (type == typeof(Vector3))
		{
			// The text must be written without spaces, such as 1,2.5,0, since the command line is
			// split on spaces.
			var xyz = text.Split(',').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
			return new Vector3(xyz[0], xyz[1], xyz[2]);
		}
		// This covers strings, numbers and booleans written as true or false.
		return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	private GameObject Make(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		// Every object is kept in one flat list. A child whose parent is inactive stays in the
		// list, but Active leaves it out.
		go.SetActive(active);
		go.transform.parent = parent?.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		objects.Add(go);
		return go;
	}

	/// <summary>
	/// Objects made this way are always active.
	/// </summary>
	private T Make<T>(string name, GameObject parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

	private UILabel Label(string name, GameObject parent, string text = "")
	{
		var label = Make<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	/// <summary>A car as the scene holds it, in its lane: inactive, with its controller, gear and the camera's anchor.</summary>
	private GameObject Car(string name, float x)
	{
		// The car starts inactive. Its active child targetFixedPosition is therefore inactive in
		// the hierarchy until the car is activated.
		var car = Make(name, null, false, x);
		car.AddComponent<VehicleController>();
		car.AddComponent<VehicleAudio>();
		Make("targetFixedPosition", car, true, 0, 1.2f, 0.3f);
		return car;
	}

	private static AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };

	private void BuildGame()
	{
		var camera = Make("MainCamera");
		// Camera.main is static, so each build replaces the previous level's camera.
		Camera.main = camera.AddComponent<Camera>();
		var vehicleCamera = camera.AddComponent<VehicleCameraController>();
		// Disabled behaviours are skipped by SendMessage until a script enables this one.
		vehicleCamera.enabled = false;

		var game = Make<TrainGame>("TrainGame");
		game.carModels = new[] { Car("Car1", 0), Car("Car2", 3) };
		game.car = game.carModels[0];
		game.carController = game.car.GetComponent<VehicleController>();
		game.carDummy = Car("CarDummy", -3);
		game.viewsCarInside = new[] { Make("Inside1", null, false), Make("Inside2", null, false) };
		game.carInside = game.viewsCarInside[0];
		game.vehicleCamera = vehicleCamera;
		game.distanceContainer = Make("DistanceHUD", null, false);
		game.collectedItemContainer = Make("CollectedItemHUD", null, false);
		game.checkpointContainer = Make("CheckpointHUD", null, false);
		game.fuelSlider = Make<UISlider>("Fuel", game.distanceContainer);
		game.timerDecreaseLabel = Label("Timer", game.collectedItemContainer);
		game.distanceLabel = Label("ToCheckpoint", game.checkpointContainer);
		game.timerIncreaseLabel = Label("Stopwatch", game.checkpointContainer);
		game.checkpoints = new[] { Make("Checkpoint1", null, false, 20, 0, 60), Make("Checkpoint2", null, false, -20, 0, 140), Make("Checkpoint3", null, false, 0, 0, 220) };
		game.ArrowPointer = Make("Arrow", null, false, 0, 1, 0).transform;
		game.scene3D = Make("Scene3D", null, false);
		game.resetButton = Make("ResetButton", null, false);

		var countdown = Make("Countdown", null, false);
		game.countdownSprite = countdown.AddComponent<UI2DSprite>();
		game.countdownScale = countdown.AddComponent<TweenScale>();
		game.countdownScale.from = Vector3.one * 2;
		game.countdownScale.duration = 0.5f;
		game.countdown = new[] { "3", "2", "1", "GO" }.Select(n => new Sprite { name = n }).ToArray();
		game.countDownSounds = new[] { Clip("go", 1), Clip("beep", 0.3f) };
		game.startEngine = Clip("engine start", 1.5f);
		game.pickUpItemSound = Clip("pickup", 0.2f);
		game.leverOff = new Sprite { name = "lever off" };
		game.leverOn = new Sprite { name = "lever on" };
		game.keySprite = Make<UI2DSprite>("Lever");
		game.keySprite.sprite2D = game.leverOff;
		// These are made with new GameObject and are never added to objects. They get no messages
		// and never appear on the screen.
		game.botsPrefabs = new[] { new GameObject("BotTruck"), new GameObject("BotBus") };

		game.spaceType = SpaceType.space3D;
		game.gameType = GameType.LimitedFuel;
		game.fuelValue = 1;
		game.factorFuelDecrease = 1;
		game.jerrycanValue = 0.3f;
		game.jerrycanValueRandom = 0.05f;
		game.helpFactorFuelSlider = 0.1f;
		game.timeToGameOver = 60;
		game.timerCountdown = 3;

		var select = Make<TrainSelect>("TrainSelect");
		select.selectContainer = Make("SelectScreen");
		select.gameContainer = Make("GameScreen");
		select.endGameContainer = Make("EndScreen");
		select.selectItems = new[] { Make("Item1", select.selectContainer, false), Make("Item2", select.selectContainer, false), Make("Item3", select.selectContainer, false) };
		select.dragonMaterial = new[] { "Red", "Green", "Blue" }.Select(n => new Material { name = n }).ToArray();
		select.dragon = Make("Dragon");
		select.dragon.AddComponent<MeshRenderer>();
		select.dragonScripts = select.dragon;
		select.timerLabel = Label("SessionTimer", select.gameContainer);
		select.LTAtext = Label("LTAtext", select.gameContainer, "LTA").gameObject;
		select.jumptext = Label("JumpText", select.gameContainer, "jump").gameObject;
		select.LTA = Make<Image>("LTA", select.gameContainer);
		select.jump = Make<Image>("Jump", select.gameContainer);
		select.joysticIm = Make<Image>("Joystick", select.gameContainer);
		select.forUI = new Color(1, 1, 1);
		select.forUIgame = new Color(1, 0.8f, 0);
		select.gameSessionLong = 300;

		var ui = Make<GameUIController>("GameUI");
		ui.distanceLabel = Label("Distance", game.distanceContainer);
		ui.speedometerLabel = Label("Speed", ui.gameObject);
		ui.gearLabel = Label("Gear", ui.gameObject);
		var score = Make<BestScore>("BestScore");
		score.currentScoreLabel = Label("Score", score.gameObject);
		score.bestScoreLabel = Label("Best", score.gameObject);
		Make<RewardedVideoController>("RewardedVideo");
		var audio = Make<TrainAudioPlayer>("Audio");
		// The source is added before Awake is sent, so TrainAudioPlayer's Awake finds it.
		audio.gameObject.AddComponent<AudioSource>();

		Make<MeshRenderer>("Waypoint1").gameObject.AddComponent<Waypoint>();
		Make<MeshRenderer>("Waypoint2").gameObject.AddComponent<Waypoint>();
	}

	private void BuildFlight(bool mouse)
	{
		var body = Make("Helicopter", null, true, 0, 10, 0);
		// With gravity at 9.81, this body needs 9810 N of upward force to hover.
		body.AddComponent<Rigidbody>().mass = 1000;
		var helicopter = body.AddComponent<csHellicopter>();
		(helicopter.UpKey, helicopter.DownKey, helicopter.FrontSpin, helicopter.BackWardSpin, helicopter.LeftTurn, helicopter.RightTurn, helicopter.LeftSpin, helicopter.RightSpin, helicopter.EngineOnOffKey) =
			(KeyCode.E, KeyCode.Q, KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D, KeyCode.Z, KeyCode.C, KeyCode.R);
		helicopter.UpDownValue = 20000;
		helicopter.SBT = Make<Scrollbar>("Throttle");
		// The throttle starts at the middle of its range.
		helicopter.SBT.value = 0.5f;
		helicopter.ControlType = mouse ? csHellicopter.ControlState.Mouse : csHellicopter.ControlState.KeyBoard;

		var camera = Make("MainCamera", null, true, 0, 15, -15);
		Camera.main = camera.AddComponent<Camera>();
		var follow = camera.AddComponent<csFollowCamera>();
		follow.target = body.transform;
		follow.height = 5;
		follow.Distance = 15;

		var sceneChange = Make<csSceneChange>("SceneChange");
		// The two flags are always opposite, set from which flight level was asked for.
		sceneChange.Mouse = mouse;
		sceneChange.KeyBoard = !mouse;
	}
}
