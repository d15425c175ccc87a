// Stand-in for the engine's physics (UnityEngine): box colliders hit by camera rays, trigger
// messages when colliders start or stop overlapping a trigger, and 2D point queries. Everything is
// seen along z: boxes and circles overlap by their x and y.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Each raycast and each Step scans the colliders under Host.roots. The set of touching pairs
	/// kept from one Step to the next decides which enter and exit messages go out.
	/// </summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;

		/// <summary>Added to a sprite, the box takes the sprite's size.</summary>
		internal override void OnAdded()
		{
			var sr = go.GetComponent<SpriteRenderer>();
			if (sr != null && sr.sprite != null)
			{
				size = new Vector3(sr.sprite.bounds.size.x, sr.sprite.bounds.size.y, 0.2f);
				center = sr.sprite.bounds.center;
			}
		}

		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position + Vector3.Scale(center, s), Vector3.Scale(size, s));
			}
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		/// <summary>The nearest enabled box on an active object whose box holds the ray (seen along z).</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			float best = float.MaxValue;
			foreach (BoxCollider c in All<BoxCollider>())
			{
				if (!c.enabled) continue;
				Bounds b = c.bounds;
				// The ray's direction is ignored: the box with the smallest centre z minus origin
				// z wins. Unity traces along the direction instead.
				float d = b.center.z - ray.origin.z;
				if (!b.Holds2D(ray.origin) || d > maxDistance || d >= best) continue;
				best = d;
				hit.collider = c;
				hit.point = new Vector3(ray.origin.x, ray.origin.y, b.center.z);
			}
			return hit.collider != null;
		}

		internal static IEnumerable<T> All<T>()
		{
			return Host.roots.ToList().SelectMany(r => r.GetComponentsInChildren<T>());
		}

		static HashSet<(Component, Component)> touching = new HashSet<(Component, Component)>();

		internal static void Step()
		{
			var now = new HashSet<(Component, Component)>();
			var boxes = All<BoxCollider>().Where(c => c.enabled).ToList();
			// Any two enabled boxes can pair here, whereas Unity needs a Rigidbody on one of them.
			foreach (BoxCollider t in boxes.Where(c => c.isTrigger))
				foreach (BoxCollider c in boxes)
					if (c.go != t.go && t.bounds.Overlaps2D(c.bounds) && !now.Contains((c, t))) now.Add((t, c));
			var circles = All<Collider2D>().Where(c => c.enabled).ToList();
			foreach (Collider2D t in circles.Where(c => c.isTrigger))
				foreach (Collider2D c in circles)
					if (c.go != t.go && t.Overlaps(c) && !now.Contains((c, t))) now.Add((t, c));
			foreach (var p in now.Where(p => !touching.Contains(p)).ToList())
				Message(p, p.Item1 is Collider ? "OnTriggerEnter" : "OnTriggerEnter2D");
			foreach (var p in touching.Where(p => !now.Contains(p)).ToList())
				if (!p.Item1.destroyed && !p.Item2.destroyed) Message(p, p.Item1 is Collider ? "OnTriggerExit" : "OnTriggerExit2D");
			touching = now;
		}

		static void Message((Component, Component) p, string message)
		{
			// Disabled behaviours are skipped, whereas Unity sends trigger messages to them too.
			foreach (MonoBehaviour mb in p.Item1.go.GetComponents<MonoBehaviour>()) if (mb.isEnabled) Host.Send(mb, message, p.Item2);
			foreach (MonoBehaviour mb in p.Item2.go.GetComponents<MonoBehaviour>()) if (mb.isEnabled) Host.Send(mb, message, p.Item1);
		}
	}

	public abstract class Collider2D : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector2 offset;
		internal Vector3 Center { get { return transform.position + Vector3.Scale((Vector3)offset, transform.lossyScale); } }
		internal abstract bool Holds(Vector2 p);
		internal abstract bool Overlaps(Collider2D other);
		internal abstract float Reach(Vector2 toward);
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal override void OnAdded()
		{
			var sr = go.GetComponent<SpriteRenderer>();
			if (sr != null && sr.sprite != null) size = sr.sprite.bounds.size;
		}

		Bounds Box { get { return new Bounds(Center, Vector3.Scale((Vector3)size, transform.lossyScale)); } }
		internal override bool Holds(Vector2 p) { return Box.Holds2D(p); }
		internal override float Reach(Vector2 toward) { return 0; }
		internal override bool Overlaps(Collider2D other)
		{
			var box = other as BoxCollider2D;
			if (box != null) return Box.Overlaps2D(box.Box);
			return other.Overlaps(this);
		}

		internal Vector2 Closest(Vector2 p)
		{
			Bounds b = Box;
			return new Vector2(Mathf.Clamp(p.x, b.min.x, b.max.x), Mathf.Clamp(p.y, b.min.y, b.max.y));
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
		internal override bool Holds(Vector2 p) { return (p - (Vector2)Center).magnitude <= WorldRadius; }
		internal override float Reach(Vector2 toward) { return WorldRadius; }
		internal override bool Overlaps(Collider2D other)
		{
			var box = other as BoxCollider2D;
			if (box != null) return Holds(box.Closest(Center));
			return (other.Center - Center).magnitude <= WorldRadius + other.Reach(Center);
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		/// <summary>With a zero direction: the enabled collider at the point nearest the camera.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			// The direction is never read, so every call acts as the zero-direction case.
			return new RaycastHit2D
			{
				collider = Physics.All<Collider2D>().Where(c => c.enabled && c.Holds(origin))
					.OrderBy(c => c.transform.position.z).FirstOrDefault()
			};
		}
	}
}
