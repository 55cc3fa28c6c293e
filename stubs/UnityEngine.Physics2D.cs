// Stand-in for the game engine's 2D physics, plain: circles against edge chains, and rays against circles.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Collider2D : Behaviour {}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
		internal float WorldRadius { get { return radius * Mathf.Abs (transform.localScale.x); } }
	}

	public class EdgeCollider2D : Collider2D {
		public Vector2[] points = new Vector2[0];

		// The points turned, scaled and moved by their object.
		internal Vector2[] WorldPoints () {
			float a = transform.localEulerAngles.z * Mathf.Deg2Rad;
			Vector3 s = transform.localScale, p = transform.position;
			return points.Select (q => new Vector2 (p.x + q.x * s.x * Mathf.Cos (a) - q.y * s.y * Mathf.Sin (a), p.y + q.x * s.x * Mathf.Sin (a) + q.y * s.y * Mathf.Cos (a))).ToArray ();
		}
	}

	public struct RaycastHit2D {
		public Collider2D collider;
	}

	public static class Physics2D {
		static HashSet<(CircleCollider2D, EdgeCollider2D)> touching = new HashSet<(CircleCollider2D, EdgeCollider2D)> ();

		static IEnumerable<T> Live<T> () where T : Collider2D {
			return Host.Objects.Where (go => !go.marked).SelectMany (go => go.components).OfType<T> ().Where (c => c.enabled && !c.marked);
		}

		// Distance from c to the segment a-b.
		static float Distance (Vector2 c, Vector2 a, Vector2 b) {
			Vector2 ab = b - a, ac = c - a;
			float len = ab.x * ab.x + ab.y * ab.y;
			float t = len == 0 ? 0 : Mathf.Clamp01 ((ac.x * ab.x + ac.y * ab.y) / len);
			return (c - (a + ab * t)).magnitude;
		}

		// The first circle that the ray passes through.
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance) {
			float len = direction.magnitude;
			Vector2 end = len == 0 ? origin : origin + direction * (distance / len);
			return new RaycastHit2D { collider = Live<CircleCollider2D> ().FirstOrDefault (c => Distance (c.transform.position, origin, end) <= c.WorldRadius) };
		}

		// Raises OnTriggerEnter2D on both objects when an overlap begins.
		internal static void Simulate () {
			var now = new HashSet<(CircleCollider2D, EdgeCollider2D)> ();
			foreach (CircleCollider2D circle in Live<CircleCollider2D> ().ToArray ())
				foreach (EdgeCollider2D edge in Live<EdgeCollider2D> ().ToArray ()) {
					Vector2[] p = edge.WorldPoints ();
					if (Enumerable.Range (1, System.Math.Max (p.Length - 1, 0)).Any (i => Distance (circle.transform.position, p [i - 1], p [i]) <= circle.WorldRadius))
						now.Add ((circle, edge));
				}
			foreach (var pair in now.Where (pair => !touching.Contains (pair)).ToArray ()) {
				Send (pair.Item1.gameObject, pair.Item2);
				Send (pair.Item2.gameObject, pair.Item1);
			}
			touching = now;
		}

		static void Send (GameObject go, Collider2D other) {
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour> ().Where (b => b.awoken && !b.marked).ToArray ())
				Host.Send (mb, "OnTriggerEnter2D", other);
		}
	}
}
