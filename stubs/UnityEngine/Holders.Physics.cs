// Stand-in for the game engine's physics types (colliders, rigid bodies, ray casts, layer masks): the engine
// can't be had here. There is no simulation: colliders and bodies hold what the code sets, and a ray cast
// tests the ray for real against the shapes of the enabled colliders on active objects. Once a frame the
// trigger step sends OnTriggerEnter/OnTriggerExit to both objects of each pair of enabled colliders (one of
// them a trigger) whose world boxes begin or stop overlapping.
using System;

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform => collider != null ? collider.transform : null;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		// The world-space box around the shape.
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

		// Distance along a unit ray to the shape, or -1.
		internal virtual float Intersect(Ray ray) => -1f;

		internal static Vector3 WorldScale(Transform t)
		{
			Vector3 s = Vector3.one;
			for (; t != null; t = t.parent) s = Vector3.Scale(s, t.localScale);
			return s;
		}

		internal Vector3 ToWorld(Vector3 local) => transform.position + transform.rotation * Vector3.Scale(local, WorldScale(transform));

		internal float MaxScale()
		{
			Vector3 s = WorldScale(transform);
			return Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
		}

		internal static float RaySphere(Ray ray, Vector3 center, float radius)
		{
			Vector3 m = ray.origin - center;
			float b = Vector3.Dot(m, ray.direction), c = m.sqrMagnitude - radius * radius;
			if (c > 0f && b > 0f) return -1f;
			float disc = b * b - c;
			if (disc < 0f) return -1f;
			float t = -b - (float)Math.Sqrt(disc);
			return t < 0f ? -1f : t;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		public override Bounds bounds => new Bounds(ToWorld(center), Vector3.one * (2f * radius * MaxScale()));

		internal override float Intersect(Ray ray) => RaySphere(ray, ToWorld(center), radius * MaxScale());
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		// The axis of the capsule: 0 = x, 1 = y, 2 = z.
		public int direction = 1;

		void Ends(out Vector3 a, out Vector3 b, out float r)
		{
			r = radius * MaxScale();
			Vector3 axis = Vector3.zero;
			axis[direction] = 1f;
			Vector3 mid = ToWorld(center);
			Vector3 top = ToWorld(center + axis * (height * 0.5f));
			float half = Math.Max((top - mid).magnitude - r, 0f);
			Vector3 dir = (top - mid).normalized;
			a = mid - dir * half;
			b = mid + dir * half;
		}

		public override Bounds bounds
		{
			get
			{
				Ends(out var a, out var b, out float r);
				Bounds box = new Bounds(a, Vector3.one * 2f * r);
				box.Encapsulate(b + Vector3.one * r);
				box.Encapsulate(b - Vector3.one * r);
				return box;
			}
		}

		internal override float Intersect(Ray ray)
		{
			Ends(out var a, out var b, out float r);
			float best = float.MaxValue;
			float ta = RaySphere(ray, a, r), tb = RaySphere(ray, b, r);
			if (ta >= 0f) best = ta;
			if (tb >= 0f) best = Math.Min(best, tb);
			// The side: the cylinder between the two ends.
			Vector3 n = b - a, m = ray.origin - a, d = ray.direction;
			float nn = Vector3.Dot(n, n), nd = Vector3.Dot(n, d), md = Vector3.Dot(m, n);
			float qa = nn - nd * nd, qb = nn * Vector3.Dot(m, d) - nd * md, qc = nn * (m.sqrMagnitude - r * r) - md * md;
			if (Math.Abs(qa) > 1e-9f)
			{
				float disc = qb * qb - qa * qc;
				if (disc >= 0f)
				{
					float t = (-qb - (float)Math.Sqrt(disc)) / qa;
					float along = md + t * nd;
					if (t >= 0f && along >= 0f && along <= nn) best = Math.Min(best, t);
				}
			}
			return best == float.MaxValue ? -1f : best;
		}
	}

	public static class Physics
	{
		// Every layer but the engine's "Ignore Raycast" layer (2).
		const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
			=> Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);

		// The nearest enabled collider on an active object of the masked layers that the ray meets within maxDistance.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
			{
				if (!c.enabled || !c.gameObject.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t = c.Intersect(ray);
				if (t < 0f || t > best) continue;
				best = t;
				found = true;
				hitInfo = new RaycastHit { collider = c, distance = t, point = ray.GetPoint(t) };
			}
			return found;
		}
	}

	internal static class Triggers
	{
		static readonly System.Collections.Generic.HashSet<(Collider, Collider)> touching = new System.Collections.Generic.HashSet<(Collider, Collider)>();

		static bool Live(Collider c) => c.enabled && !c.destroyed && c.gameObject.IsLive && c.gameObject.activeInHierarchy;

		static bool Overlap(Bounds a, Bounds b)
		{
			Vector3 d = a.center - b.center, e = a.extents + b.extents;
			return Math.Abs(d.x) <= e.x && Math.Abs(d.y) <= e.y && Math.Abs(d.z) <= e.z;
		}

		internal static void Step()
		{
			var all = new System.Collections.Generic.List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider))) if (Live(c)) all.Add(c);
			var now = new System.Collections.Generic.HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !Overlap(a.bounds, b.bounds)) continue;
					var pair = a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
					now.Add(pair);
					if (touching.Contains(pair)) continue;
					EngineHost.Send(a.gameObject, "OnTriggerEnter", b);
					EngineHost.Send(b.gameObject, "OnTriggerEnter", a);
				}
			foreach (var pair in touching)
			{
				if (now.Contains(pair) || !Live(pair.Item1) || !Live(pair.Item2)) continue;
				EngineHost.Send(pair.Item1.gameObject, "OnTriggerExit", pair.Item2);
				EngineHost.Send(pair.Item2.gameObject, "OnTriggerExit", pair.Item1);
			}
			touching.Clear();
			touching.UnionWith(now);
		}

		internal static void Reset() => touching.Clear();
	}
}
