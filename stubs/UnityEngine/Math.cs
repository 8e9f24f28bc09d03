// Stand-in for the Unity engine's vector, rotation and ray types, on System.Numerics.
using N = System.Numerics;

namespace UnityEngine
{
	/// <summary>
	/// Unity's Vector3 also has an == that counts vectors within about 1e-5 as equal. This stub
	/// defines no ==, and Equals compares the three floats exactly, as Unity's Equals does.
	/// </summary>
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static readonly Vector3 up = new Vector3(0, 1, 0), right = new Vector3(1, 0, 0), forward = new Vector3(0, 0, 1);

		public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
		public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => (N.Vector3)a + (N.Vector3)b;
		public static Vector3 operator -(Vector3 a, Vector3 b) => (N.Vector3)a - (N.Vector3)b;
		public static Vector3 operator -(Vector3 a) => -(N.Vector3)a;
		public static Vector3 operator *(Vector3 a, float d) => (N.Vector3)a * d;

		/// <summary>Makes this vector one long; a vector too short to have a direction becomes zero.</summary>
		public void Normalize()
		{
			N.Vector3 v = this;
			this = v.Length() > 1e-5f ? N.Vector3.Normalize(v) : N.Vector3.Zero;
		}

		public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a, b);

		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion
	{
		N.Quaternion q;

		Quaternion(N.Quaternion q) { this.q = q; }

		public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

		public static Quaternion AngleAxis(float angle, Vector3 axis) =>
			new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), angle * System.MathF.PI / 180));

		/// <summary>Turns about z, then x, then y.</summary>
		public static Quaternion Euler(float x, float y, float z) =>
			AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);

		/// <summary>The rotation that turns +Z to forward, keeping +Y up.</summary>
		public static Quaternion LookRotation(Vector3 forward) =>
			new Quaternion(N.Quaternion.CreateFromRotationMatrix(N.Matrix4x4.CreateWorld(N.Vector3.Zero, -forward, N.Vector3.UnitY)));

		public static Quaternion Inverse(Quaternion r) => new Quaternion(N.Quaternion.Inverse(r.q));

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);

		public static Vector3 operator *(Quaternion r, Vector3 v) => N.Vector3.Transform(v, r.q);
	}

	public static class Mathf
	{
		public static float Sin(float f) => System.MathF.Sin(f);

		public static float Abs(float f) => System.MathF.Abs(f);
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform => collider.transform;
	}
}
