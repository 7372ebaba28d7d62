// Stand-in for the Unity engine's math types: only the members that src/ calls.
using System;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public override string ToString () { return FormattableString.Invariant ($"({x:F1}, {y:F1}, {z:F1})"); }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	// A rotation kept as its Euler angles, in degrees.
	public struct Quaternion {
		/// <summary>
		/// Kept as given, negatives included; Unity reports eulerAngles in 0 to 360.
		/// </summary>
		public Vector3 eulerAngles;
		public static Quaternion Euler (Vector3 euler) { return new Quaternion { eulerAngles = euler }; }
		public static Quaternion Euler (float x, float y, float z) { return Euler (new Vector3 (x, y, z)); }
	}

	public static class Mathf {
		public static float Sin (float f) { return (float)Math.Sin (f); }
		public static float Abs (float f) { return Math.Abs (f); }
		public static float Clamp (float value, float min, float max) { return Math.Clamp (value, min, max); }
		public static float InverseLerp (float a, float b, float value) { return a == b ? 0 : Clamp ((value - a) / (b - a), 0, 1); }
		public static float Round (float f) {
			float r = (float)Math.Round (f);
			return r == 0 ? 0 : r;
		}

		// One step of a critically damped spring toward target over Time.deltaTime.
		public static float SmoothDamp (float current, float target, ref float currentVelocity, float smoothTime) {
			// Unlike Unity's SmoothDamp, there is no maximum speed, no floor on smoothTime and no
			// guard against overshooting target.
			float omega = 2 / smoothTime, x = omega * Time.deltaTime;
			float decay = 1 / (1 + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = current - target, temp = (currentVelocity + omega * change) * Time.deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * decay;
			return target + (change + temp) * decay;
		}
	}
}
