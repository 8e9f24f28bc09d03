// The start: does the engine's part for one level built from the game's components. It reads
// the player's commands from standard input, one a line, and prints a line of state after each.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

// A single Level serves the whole session. Its constructor resets the engine's shared static
// state, so building a second Level would drop this one's objects.
var level = new Level();
string line;
// ReadLine gives null at the end of input, which ends the loop. Every line read, even an empty
// one, gets exactly one line of output.
while ((line = Console.ReadLine()) != null)
	Console.WriteLine(level.Run(line));

/// <summary>
/// One level, joined as a scene would join it, run in frames of 1/30 s.
/// </summary>
public class Level {

	public readonly GameObject body, head;
	public readonly Player player;
	public readonly Navi navi;
	public readonly RoboAround orbit;
	public readonly UIPanel tutorialPanel;

	/// <summary>
	/// Every object is placed in world coordinates. The order of steps matters where a helper reads
	/// a field set earlier: Eye needs head.
	/// </summary>
	public Level()
	{
		// This must come first. Each new GameObject registers itself with the engine's shared
		// list, so objects made before the reset would be cleared along with the old level's.
		Engine.Reset();
		Place("Respawn", new Vector3(0, 1, 0)).tag = "Respawn";

		body = Place("Player", new Vector3(0, 1, 0));
		body.tag = "Player";
		// CharacterController is a solid sphere of radius 0.5, so it is the body that the trigger
		// spheres of the level overlap.
		body.AddComponent<CharacterController>();
		player = body.AddComponent<Player>();
		var vision = body.AddComponent<LightDarkController>();
		body.AddComponent<AudioSource>();
		player.PickupSound = new AudioClip { name = "Pickup" };
		body.AddComponent<MouseLook>();
		body.AddComponent<CharacterMotor>();
		body.AddComponent<FPSInputController>();
		// Child takes a world position, not an offset. Head sits at world (0, 1.3, 0), which is
		// local (0, 0.3, 0) under the body at (0, 1, 0), and from then on it moves with the body.
		head = Child("Head", body, new Vector3(0, 1.3f, 0));
		head.AddComponent<MouseLook>();
		// Both cameras start enabled. LightDarkController's Start, run in the first frame, keeps
		// only the Light one on, because its state starts at Light, the enum's first value.
		vision.LightCamera = Eye("Main Camera Light");
		vision.DarkCamera = Eye("Main Camera Dark");
		player.QuitPanel = Panel("QuitPanel");

		// Pickups get a solid sphere of radius 0.5, which Physics.Raycast can hit. Trigger spheres
		// are skipped by the ray cast.
		Pickup("Crowbar", new Vector3(0, 1, 5), Inventory.Items.Crowbar);
		Pickup("NumberCode", new Vector3(3, 1, 5), Inventory.Items.NumberCode).tag = "LightElement";
		// The keypad has no collider. State looks the door up by name and reports it shut while it
		// is still in the level.
		Place("Keypad", new Vector3(-5, 1, 0)).AddComponent<NumberPad>().Door = Place("Door", new Vector3(-5, 1, 1));

		// The patrol runs along z = 0 towards -x, the way it looks.
		var patrol = Place("PatrolRobot", new Vector3(24, 1, 0), 0.5f);
		patrol.tag = "navRobot";
		navi = patrol.AddComponent<Navi>();
		// The robot is given the same world position as its parent, so it sits at local offset
		// zero.
		navi.robot = Child("robot", patrol, new Vector3(24, 1, 0));
		navi.player = body;
		navi.particles = patrol.AddComponent<ParticleSystem>();
		navi.range = 6;
		navi.speed = 3;
		navi.pathRepeat = true;
		// Three trigger spheres at x 24, 18 and 12 are named Waypoint1 to Waypoint3 from the
		// zero-based Select index. The patrol starts on the first.
		navi.waypoints = new[] { 24, 18, 12 }.Select((x, i) => Place("Waypoint" + (i + 1), new Vector3(x, 1, 0), 0.5f, true)).ToArray();
		foreach (var waypoint in navi.waypoints)
			waypoint.AddComponent<Waypoint>();

		// The orbiting robot always looks at its center.
		var robot = Place("OrbitRobot", new Vector3(4, 1, -20));
		orbit = robot.AddComponent<RoboAround>();
		// The robot starts 4 units from this center along +x.
		orbit.center = Place("OrbitCenter", new Vector3(0, 1, -20));
		orbit.player = body;
		orbit.particles = robot.AddComponent<ParticleSystem>();
		robot.AddComponent<RoboYOscillate>().heightAdjustment = 1;

		// A trigger of radius 1.5 overlaps the body of radius 0.5 whenever their centers are
		// within 2 units.
		var a = TriggerWithSound("TeleporterA", new Vector3(-10, 1, 20)).AddComponent<Teleporter>();
		var b = TriggerWithSound("TeleporterB", new Vector3(-30, 1, 20)).AddComponent<Teleporter>();
		a.sister = b;
		b.sister = a;
		TriggerWithSound("VisionSwitch", new Vector3(-10, 1, 10)).AddComponent<ToggleLightDark>().targetState = LightDarkController.visionState.Both;

		var tutorial = Place("TutorialTrigger", new Vector3(10, 1, 10), 1.5f, true).AddComponent<TutorialPanelTrigger>();
		tutorial.finalTut = true;
		tutorial.PanelToChange = tutorialPanel = Panel("TutorialPanel");
		tutorialPanel.gameObject.AddComponent<Animation>()["TutorialPanel"].length = 1;
	}

	/// <summary>
	/// A radius of 0 adds no collider at all. A positive radius adds a sphere, solid unless trigger
	/// is set.
	/// </summary>
	static GameObject Place(string name, Vector3 at, float radius = 0, bool trigger = false)
	{
		var o = new GameObject(name);
		o.transform.position = at;
		if (radius > 0)
		{
			var c = o.AddComponent<Collider>();
			c.radius = radius;
			c.isTrigger = trigger;
		}
		return o;
	}

	/// <summary>
	/// The parent setter keeps the world position, so at is a world position, not an offset.
	/// </summary>
	static GameObject Child(string name, GameObject parent, Vector3 at)
	{
		var o = Place(name, at);
		o.transform.parent = parent.transform;
		return o;
	}

	Camera Eye(string name)
	{
		var o = Child(name, head, head.transform.position);
		o.tag = "MainCamera";
		return o.AddComponent<Camera>();
	}

	/// <summary>
	/// The panel is inactive from the start, so GameObject.Find and the frame loop skip it until it
	/// is activated.
	/// </summary>
	static UIPanel Panel(string name)
	{
		var o = new GameObject(name) { active = false };
		return o.AddComponent<UIPanel>();
	}

	static GameObject Pickup(string name, Vector3 at, Inventory.Items item)
	{
		var o = Place(name, at, 0.5f);
		o.AddComponent<Interactable>().item = item;
		return o;
	}

	static GameObject TriggerWithSound(string name, Vector3 at)
	{
		var o = Place(name, at, 1.5f, true);
		o.AddComponent<AudioSource>();
		return o;
	}

	/// <summary>
	/// Runs one command and answers with the state line, or with why the command can't be read.
	/// </summary>
	public string Run(string command)
	{
		// An empty line leaves verb null, which no branch accepts, so it answers cannot read.
		var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string verb = words.FirstOrDefault(), rest = string.Join(" ", words.Skip(1));
		var numbers = words.Skip(1).Select(w => float.TryParse(w, out var f) ? f : float.NaN).ToArray();
		// The rest of the line is also tried as an object name, so look Main Camera Light names
		// one object. Only active objects are found.
		var target = GameObject.Find(rest);
		if (verb == "goto" && numbers.Length == 3 && !numbers.Any(float.IsNaN))
			body.transform.position = new Vector3(numbers[0], numbers[1], numbers[2]);
		else if (verb == "goto" && target != null)
			body.transform.position = target.transform.position;
		else if (verb == "look" && target != null)
			head.transform.LookAt(target.transform);
		else if (verb == "press" && Enum.TryParse(rest, out KeyCode key) && Enum.IsDefined(key))
		{
			// Enum.IsDefined above turns away numbers such as 5, which Enum.TryParse accepts. The
			// key is down and up in one frame, and Input.Clear ends that frame, so a press lasts
			// exactly one frame.
			Input.keysDown.Add(key);
			Input.keysUp.Add(key);
		}
		else if (verb == "click" && rest == "")
			Input.mouseButtonsUp.Add(0);
		else if (verb == "button" && rest == "QuitYes")
			player.QuitYes();
		else if (verb == "button" && rest == "QuitNo")
			player.QuitNo();
		else if (verb == "wait" && numbers.Length == 1 && numbers[0] >= 0)
		{
			// This loop runs round(seconds × 30) − 1 frames, and the frame below adds the last
			// one. So wait 1 gives 29 + 1 = 30 frames, and wait 0 still gives one.
			for (int i = 1; i < Math.Round(numbers[0] * 30); i++)
				Engine.Frame(1 / 30f);
		}
		else
			return "cannot read: " + command;
		// Every accepted command advances time by one frame, which is when its input is seen and
		// then cleared.
		Engine.Frame(1 / 30f);
		return State();
	}

	string State()
	{
		// This reads RoboAround's private Alert field by reflection. If no field has that name,
		// GetField gives null and GetValue throws.
		bool orbitAlert = (bool)typeof(RoboAround).GetField("Alert", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(orbit);
		// The waypoint is shown one-based, to match the Waypoint names.
		return $"{Time.time:F2}s player {body.transform.position} health {player.Health:F2} items [{string.Join(" ", player.inventory)}]"
			+ $" {Camera.main.name} quit panel {(player.QuitPanel.gameObject.active ? "open" : "closed")} cursor {(Screen.showCursor ? "shown" : "hidden")}"
			+ $" | patrol {navi.transform.position} waypoint {navi.index + 1} alert {navi.Alert} | orbit {orbit.transform.position} alert {orbitAlert}"
			+ $" | door {(GameObject.Find("Door") != null ? "shut" : "open")} tutorial panel {(tutorialPanel.gameObject.active ? "shown" : "hidden")}"
			+ $" | level {Application.loadedLevelName ?? "-"}";
	}
}
