// Stand-in for Unity's 2D physics: bodies move by their velocity under gravity and are pushed out
// of solid colliders, water with a buoyancy effector for their layer lifts them to its top,
// colliders are axis-aligned boxes and circles, and contacts send the enter messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Collider2D : Behaviour {
		public bool isTrigger;
		public Vector2 offset;
		internal Vector2 Center => (Vector2)transform.position + offset;
		internal float Scale => Math.Max (Math.Abs (transform.localScale.x), Math.Abs (transform.localScale.y));
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = Vector2.one;
		internal Vector2 Half => new Vector2 (size.x * Math.Abs (transform.localScale.x), size.y * Math.Abs (transform.localScale.y)) * 0.5f;
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
		internal float Radius => radius * Scale;
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		/// <summary>
		/// Gravity here is a fixed 9.81 times this scale, applied with Time.deltaTime. Unity
		/// instead takes gravity from Physics2D.gravity and steps on its fixed timestep. The stub
		/// also has no mass or drag.
		/// </summary>
		public float gravityScale = 1;
		public bool isKinematic;
	}

	/// <summary>
	/// Only colliderMask is read here: a body rises toward the top of the trigger box. Unity's
	/// effector uses its surfaceLevel, density and drag, and it needs usedByEffector on the
	/// collider.
	/// </summary>
	public class BuoyancyEffector2D : Component {
		public int colliderMask;
	}

	public class Collision2D {
		public Collider2D collider;
	}

	/// <summary>
	/// Carries only the collider; Unity's hit also reports point, normal, distance and fraction.
	/// </summary>
	public struct RaycastHit2D {
		public Collider2D collider;
		public static implicit operator bool (RaycastHit2D hit) => hit.collider != null;
	}

	public static class Physics2D {
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();

		static Collider2D[] Colliders () => Object.FindObjectsOfType<Collider2D> ().Where (c => c.enabled).ToArray ();

		/// <summary>The nearest collider on the mask that the segment from start to end touches.</summary>
		public static RaycastHit2D Linecast (Vector2 start, Vector2 end, int layerMask)
		{
			RaycastHit2D hit = default;
			float nearest = float.MaxValue;
			foreach (Collider2D c in Colliders ().Where (c => (layerMask & 1 << c.gameObject.layer) != 0)) {
				float t = Enter (c, start, end - start);
				if (t < nearest) {
					nearest = t;
					hit.collider = c;
				}
			}
			return hit;
		}

		// The fraction of the segment at which it first touches c, or MaxValue if it misses.
		static float Enter (Collider2D c, Vector2 o, Vector2 d)
		{
			if (c is CircleCollider2D circle) {
				Vector2 f = o - c.Center;
				float r = circle.Radius, a = d.x * d.x + d.y * d.y, b = f.x * d.x + f.y * d.y, k = f.x * f.x + f.y * f.y - r * r;
				if (k <= 0)
					return 0;
				float disc = b * b - a * k;
				float t = disc < 0 || a == 0 ? -1 : (-b - (float)Math.Sqrt (disc)) / a;
				return t >= 0 && t <= 1 ? t : float.MaxValue;
			}
			Vector2 h = ((BoxCollider2D)c).Half, lo = c.Center - h, hi = c.Center + h;
			float t0 = 0, t1 = 1;
			for (int i = 0; i < 2; i++) {
				float p = i == 0 ? o.x : o.y, v = i == 0 ? d.x : d.y, min = i == 0 ? lo.x : lo.y, max = i == 0 ? hi.x : hi.y;
				if (v == 0) {
					if (p < min || p > max)
						return float.MaxValue;
					continue;
				}
				float a = (min - p) / v, b = (max - p) / v;
				t0 = Math.Max (t0, Math.Min (a, b));
				t1 = Math.Min (t1, Math.Max (a, b));
			}
			return t0 <= t1 ? t0 : float.MaxValue;
		}

		// How far a must move to leave b, with both grown by slop; zero when they are apart.
		static Vector2 Push (Collider2D a, Collider2D b, float slop)
		{
			if (a is BoxCollider2D && b is CircleCollider2D)
				return Push (b, a, slop) * -1;
			Vector2 d = a.Center - b.Center;
			if (a is BoxCollider2D boxA) {
				Vector2 h = boxA.Half + ((BoxCollider2D)b).Half;
				float x = h.x + 2 * slop - Math.Abs (d.x), y = h.y + 2 * slop - Math.Abs (d.y);
				return x <= 0 || y <= 0 ? Vector2.zero : x < y ? new Vector2 (d.x < 0 ? -x : x, 0) : new Vector2 (0, d.y < 0 ? -y : y);
			}
			float r = ((CircleCollider2D)a).Radius + slop;
			if (b is CircleCollider2D circle)
				r += circle.Radius + slop;
			else {
				Vector2 half = ((BoxCollider2D)b).Half + Vector2.one * slop;
				Vector2 near = new Vector2 (Math.Clamp (d.x, -half.x, half.x), Math.Clamp (d.y, -half.y, half.y));
				if (near.x == d.x && near.y == d.y) {
					float x = half.x - Math.Abs (d.x), y = half.y - Math.Abs (d.y);
					return x < y ? new Vector2 ((d.x < 0 ? -1 : 1) * (x + r), 0) : new Vector2 (0, (d.y < 0 ? -1 : 1) * (y + r));
				}
				d -= near;
			}
			float length = (float)Math.Sqrt (d.x * d.x + d.y * d.y);
			return length >= r ? Vector2.zero : d * ((r - length) / length);
		}

		internal static void Step ()
		{
			Collider2D[] solid = Colliders ().Where (c => !c.isTrigger).ToArray ();
			foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D> ()) {
				Collider2D own = body.GetComponent<Collider2D> ();
				if (!body.isKinematic) {
					float? surface = own == null ? null : Surface (own);
					if (surface > own.Center.y)
						body.velocity.y = Math.Max (body.velocity.y, (surface.Value - own.Center.y) * 5);
					else
						body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
				}
				body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
				if (body.isKinematic || own == null)
					continue;
				foreach (Collider2D c in solid.Where (c => c.gameObject != body.gameObject)) {
					Vector2 push = Push (own, c, 0);
					float length = (float)Math.Sqrt (push.x * push.x + push.y * push.y);
					if (length == 0)
						continue;
					body.transform.position += (Vector3)push;
					float into = (body.velocity.x * push.x + body.velocity.y * push.y) / length;
					if (into < 0)
						body.velocity -= push * (into / length);
				}
			}
			Collider2D[] all = Colliders ();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++) {
					Collider2D a = all [i], b = all [j];
					if (a.GetComponent<Rigidbody2D> () == null && b.GetComponent<Rigidbody2D> () == null || !Touch (a, b, 0.01f))
						continue;
					now.Add ((a, b));
					if (touching.Contains ((a, b)))
						continue;
					if (a.isTrigger || b.isTrigger) {
						Engine.SendToAll (a.gameObject, "OnTriggerEnter2D", b);
						Engine.SendToAll (b.gameObject, "OnTriggerEnter2D", a);
					} else {
						Engine.SendToAll (a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b });
						Engine.SendToAll (b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a });
					}
				}
			touching = now;
		}

		static bool Touch (Collider2D a, Collider2D b, float slop)
		{
			Vector2 push = Push (a, b, slop);
			return push.x != 0 || push.y != 0;
		}

		// The top of the water that floats c: a trigger whose buoyancy effector takes c's layer.
		static float? Surface (Collider2D c)
		{
			foreach (BoxCollider2D water in Colliders ().OfType<BoxCollider2D> ())
				if (water.isTrigger && (water.GetComponent<BuoyancyEffector2D> ()?.colliderMask & 1 << c.gameObject.layer) > 0 && Touch (c, water, 0))
					return water.Center.y + water.Half.y;
			return null;
		}
	}
}
