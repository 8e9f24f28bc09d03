// Stand-in for the Unity engine's objects, components and transforms: the members that the
// game's scripts, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
	public class Object
	{
		public string name;
		bool destroyed;

		/// <summary>Takes a GameObject out of the level; from then on it compares equal to null.</summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject g)
			{
				Engine.objects.Remove(g);
				g.destroyed = true;
			}
		}

		public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool active = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (var child in transform.children)
				child.gameObject.SetActiveRecursively(state);
		}

		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.active && o.tag == tag);

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.active && o.name == name);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public new string name => gameObject.name;
		public AudioSource audio => GetComponent<AudioSource>();
		public Animation animation => GetComponent<Animation>();

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		/// <summary>The components of this object and of its active children, all the way down.</summary>
		public T[] GetComponentsInChildren<T>() where T : Component =>
			gameObject.components.OfType<T>()
				.Concat(transform.children.Where(c => c.gameObject.active).SelectMany(c => c.GetComponentsInChildren<T>()))
				.ToArray();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>Runs the routine up to its first yield; the engine goes on with it frame by frame.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				Engine.coroutines.Add((this, routine));
		}

		/// <summary>Stops the routines that this behaviour started.</summary>
		public void StopAllCoroutines() => Engine.coroutines.RemoveAll(c => c.owner == this);

		/// <summary>Calls the named method, private or not, when this behaviour has one.</summary>
		internal void Send(string message, params object[] args) =>
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>Setting it keeps the world position.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				var world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 right => rotation * Vector3.right;

		public void Translate(Vector3 translation) => position += rotation * translation;

		public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation *= Quaternion.Euler(xAngle, yAngle, zAngle);

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		/// <summary>Turns +Z towards the target, keeping +Y up.</summary>
		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
	}
}
