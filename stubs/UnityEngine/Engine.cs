// Stand-in for the Unity engine's player loop, time, input, screen and level loading. The host
// (the example or a test) builds a level, sets the input and runs it with Engine.Frame.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
		static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();

		/// <summary>Starts a new, empty level.</summary>
		public static void Reset()
		{
			objects.Clear();
			coroutines.Clear();
			overlaps.Clear();
			Input.Clear();
			Time.time = 0;
			Screen.showCursor = true;
			Application.loadedLevelName = null;
		}

		/// <summary>Runs one frame of the given length.</summary>
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (var b in Behaviours())
				Begin(b);
			Triggers();
			foreach (var b in Behaviours())
			{
				if (!b.enabled || !b.gameObject.active || !objects.Contains(b.gameObject))
					continue;
				Begin(b);
				b.Send("Update");
			}
			// Coroutines go on here whatever becomes of their owner. Unity stops them when the
			// owner's GameObject is destroyed or deactivated.
			foreach (var c in coroutines.ToList())
				if (!(c.routine.Current is WaitForSeconds wait && Time.time < wait.until) && !c.routine.MoveNext())
					coroutines.Remove(c);
			Input.Clear();
		}

		static void Begin(MonoBehaviour b)
		{
			if (b.started)
				return;
			b.started = true;
			b.Send("Start");
		}

		static List<MonoBehaviour> Behaviours() =>
			objects.Where(o => o.active).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

		internal static List<Collider> Colliders() =>
			objects.Where(o => o.active).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();

		/// <summary>Tells both objects when a trigger and another collider start or stop overlapping.</summary>
		static void Triggers()
		{
			var colliders = Colliders();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if ((a.isTrigger || b.isTrigger) && Vector3.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius)
						now.Add((a, b));
				}
			foreach (var pair in now.Except(overlaps))
				Tell(pair, "OnTriggerEnter");
			foreach (var pair in overlaps.Except(now))
				Tell(pair, "OnTriggerExit");
			overlaps = now;
		}

		static void Tell((Collider a, Collider b) pair, string message)
		{
			foreach (var m in pair.a.gameObject.components.OfType<MonoBehaviour>().ToList())
				m.Send(message, pair.b);
			foreach (var m in pair.b.gameObject.components.OfType<MonoBehaviour>().ToList())
				m.Send(message, pair.a);
		}
	}

	public static class Time
	{
		public static float deltaTime, time;
	}

	/// <summary>
	/// Only these two keys exist here, while Unity's KeyCode has a member for every key, so any
	/// other key name fails to parse.
	/// </summary>
	public enum KeyCode { E, Escape }

	/// <summary>Answers what the host set for this frame.</summary>
	public static class Input
	{
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		public static readonly HashSet<int> mouseButtonsUp = new HashSet<int>();

		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

		public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);

		public static bool GetMouseButtonUp(int button) => mouseButtonsUp.Contains(button);

		internal static void Clear()
		{
			keysDown.Clear();
			keysUp.Clear();
			mouseButtonsUp.Clear();
		}
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed at 800 by 600 here. In Unity they report the current window size.
		/// </summary>
		public static int width = 800, height = 600;
		public static bool showCursor = true;
	}

	/// <summary>Records the level asked for; nothing is loaded.</summary>
	public static class Application
	{
		public static string loadedLevelName;

		public static void LoadLevel(string name) => loadedLevelName = name;
	}

	public class WaitForSeconds
	{
		internal readonly float until;

		public WaitForSeconds(float seconds) { until = Time.time + seconds; }
	}
}
