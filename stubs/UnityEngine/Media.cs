// Stand-in for the Unity engine's cameras, sound, particles and animation: each records what it
// is asked to do; nothing is drawn or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>The enabled camera of an active object tagged MainCamera.</summary>
		public static Camera main =>
			Engine.objects.Where(o => o.active && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		/// <summary>The ray from the camera through a point of the screen, with a 60 degree field of view.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float scale = 0.57735f / (Screen.height / 2f);
			var through = new Vector3((position.x - Screen.width / 2f) * scale, (position.y - Screen.height / 2f) * scale, 1);
			return new Ray(transform.position, transform.rotation * through);
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;

		public void Play() => isPlaying = true;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play() => isPlaying = true;

		public void Stop() => isPlaying = false;
	}

	public class AnimationState
	{
		public float speed = 1, time, length;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public bool isPlaying;

		public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState();

		public void Play(string animation) => isPlaying = true;
	}
}
