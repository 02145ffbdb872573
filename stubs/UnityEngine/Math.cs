// Stand-in for the Unity engine: vectors, Euler-angle rotations, colours and the maths helpers.
#pragma warning disable 660, 661
namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }

		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }

		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }

		public float magnitude { get { return (float)System.Math.Sqrt(x * x + y * y + z * z); } }

		public void Set(float newX, float newY, float newZ) { x = newX; y = newY; z = newZ; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	// Holds the Euler angles in degrees.
	public struct Quaternion
	{
		Vector3 _euler;

		public static Quaternion identity { get { return new Quaternion(); } }

		/// <summary>
		/// Gives the angles unwrapped, negative ones too, unlike Unity, which returns each in 0 to
		/// 360.
		/// </summary>
		public Vector3 eulerAngles { get { return _euler; } }

		public static Quaternion Euler(float x, float y, float z) { return new Quaternion { _euler = new Vector3(x, y, z) }; }

		/// <summary>
		/// Exact angle match, unlike Unity's approximate quaternion test; 0 and 360 differ here.
		/// </summary>
		public static bool operator ==(Quaternion a, Quaternion b) { return a._euler.x == b._euler.x && a._euler.y == b._euler.y && a._euler.z == b._euler.z; }

		public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }

		public static Color yellow { get { return new Color(1f, 0.92f, 0.016f, 1f); } }
	}

	public static class Mathf
	{
		public static float Abs(float f) { return System.Math.Abs(f); }

		public static float Sin(float f) { return (float)System.Math.Sin(f); }

		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }

		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0f, 1f); }
	}

	// System.Random seeded from seed, so runs repeat.
	public static class Random
	{
		static int _seed = 1;
		static System.Random _random = new System.Random(1);

		public static int seed { get { return _seed; } set { _seed = value; _random = new System.Random(value); } }

		// The max is excluded.
		public static int Range(int min, int max) { return min < max ? _random.Next(min, max) : min; }

		// Both ends are included.
		public static float Range(float min, float max) { return min + (float)(_random.Next() / (double)(int.MaxValue - 1)) * (max - min); }
	}
}
