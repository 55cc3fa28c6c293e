// Stand-in for the game engine's maths: vectors, colours, curves and random numbers.
using System;
using System.Linq;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y); } }
		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static Vector2 operator * (Vector2 a, float f) { return new Vector2 (a.x * f, a.y * f); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y) : this (x, y, 0) {}
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3 (a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator * (float f, Vector3 a) { return a * f; }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01 (t); return a + (b - a) * t; }
	}

	public struct Quaternion {
		/// <summary>
		/// All four components are zero here, unlike Unity's identity, which is (0, 0, 0, 1).
		/// </summary>
		public static Quaternion identity { get { return new Quaternion (); } }
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b) : this (r, g, b, 1) {}
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color Lerp (Color x, Color y, float t) {
			t = Mathf.Clamp01 (t);
			return new Color (x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		}
	}

	public static class Mathf {
		public const float Deg2Rad = (float)(Math.PI / 180);
		public static float Cos (float f) { return (float)Math.Cos (f); }
		public static float Sin (float f) { return (float)Math.Sin (f); }
		public static float Abs (float f) { return Math.Abs (f); }
		public static int Max (int a, int b) { return Math.Max (a, b); }
		public static float Pow (float f, float p) { return (float)Math.Pow (f, p); }
		public static float Clamp (float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp01 (float value) { return Clamp (value, 0, 1); }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01 (t); }
		public static int RoundToInt (float f) { return (int)Math.Round (f, MidpointRounding.ToEven); }
		/// <summary>
		/// A negative t stays negative after %, so the result can fall below zero, unlike Unity,
		/// which wraps t into 0 to twice the length first.
		/// </summary>
		public static float PingPong (float t, float length) {
			t = t % (length * 2);
			return length - Math.Abs (t - length);
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();
		public static void InitState (int seed) { random = new System.Random (seed); }
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public struct Keyframe {
		public float time, value;
		public Keyframe (float time, float value) { this.time = time; this.value = value; }
	}

	// Linear between its keys, clamped at the ends.
	public class AnimationCurve {
		Keyframe[] keys;
		public AnimationCurve (params Keyframe[] keys) { this.keys = keys.OrderBy (k => k.time).ToArray (); }
		/// <summary>
		/// Unity interpolates between keys along their tangents, so its values between keys can
		/// differ from these straight lines.
		/// </summary>
		public float Evaluate (float time) {
			if (time <= keys [0].time)
				return keys [0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys [i].time)
					return Mathf.Lerp (keys [i - 1].value, keys [i].value, (time - keys [i - 1].time) / (keys [i].time - keys [i - 1].time));
			return keys [keys.Length - 1].value;
		}
	}
}
