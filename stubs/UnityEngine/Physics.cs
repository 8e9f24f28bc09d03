// Stand-in for the Unity engine's colliders and ray casts: every collider is a sphere.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public class Collider : Component
	{
		public float radius = 0.5f;
		public bool isTrigger;
		public bool enabled = true;
	}

	public class CharacterController : Collider
	{
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) =>
			Raycast(ray.origin, ray.direction, out hitInfo, distance);

		/// <summary>Finds the nearest solid collider that the ray enters ahead of its origin, within the distance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity)
		{
			hitInfo = default;
			direction.Normalize();
			foreach (var c in Engine.Colliders())
			{
				if (c.isTrigger)
					continue;
				N.Vector3 toCentre = c.transform.position - origin;
				float along = N.Vector3.Dot(toCentre, direction);
				float apart = toCentre.LengthSquared() - along * along;
				// A ray that misses the sphere gives NaN, which fails both comparisons.
				float enter = along - MathF.Sqrt(c.radius * c.radius - apart);
				if (enter >= 0 && enter <= distance)
				{
					distance = enter;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}
	}
}
