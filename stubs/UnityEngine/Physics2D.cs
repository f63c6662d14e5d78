// Stand-in for the engine's 2D physics (Rigidbody2D, colliders, joints, collisions, raycasts).
// Not the real engine: plain physics written from the game's calls: bodies fall and move, boxes overlap
// by bounds, a dynamic body that hits another comes to rest on it; no rigid-body solver.
using System;
using System.Collections.Generic;
using System.Linq;
using Stubs;

namespace UnityEngine
{
	public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }
	public enum ForceMode2D { Force = 0, Impulse = 1 }

	/// <summary>Friction and bounce of a collider (an asset placeholder; the plain physics has no friction model).</summary>
	public class PhysicsMaterial2D : Object { }

	/// <summary>A body moved by the physics step; it carries the colliders on its object and below.</summary>
	public class Rigidbody2D : Component
	{
		RigidbodyType2D _bodyType = RigidbodyType2D.Dynamic;
		/// <summary>A static body stops.</summary>
		public RigidbodyType2D bodyType
		{
			get { return _bodyType; }
			set { _bodyType = value; if (value == RigidbodyType2D.Static) { velocity = Vector2.zero; angularVelocity = 0f; } }
		}
		public Vector2 velocity { get; set; }
		/// <summary>Degrees per second about z.</summary>
		public float angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public float gravityScale { get; set; } = 1f;
		public float angularDrag { get; set; } = 0.05f;
		internal Vector2 _force;
		internal float _torque;

		/// <summary>A body a placeholder prefab is asked for stays put until the game makes it dynamic.</summary>
		internal override void _OnLookupAdded() { bodyType = RigidbodyType2D.Static; }

		public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			if (bodyType != RigidbodyType2D.Dynamic) return;
			if (mode == ForceMode2D.Impulse) velocity += force / Mathf.Max(mass, 1e-4f);
			else _force += force;
		}
		public void AddForceAtPosition(Vector2 force, Vector2 position) { AddForceAtPosition(force, position, ForceMode2D.Force); }
		/// <summary>The force, plus the torque it gives about the body's position.</summary>
		public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode)
		{
			if (bodyType != RigidbodyType2D.Dynamic) return;
			AddForce(force, mode);
			var r = position - (Vector2)transform.position;
			float torque = r.x * force.y - r.y * force.x;
			if (mode == ForceMode2D.Impulse) angularVelocity += torque * Mathf.Rad2Deg / Mathf.Max(mass, 1e-4f);
			else _torque += torque;
		}
	}

	/// <summary>Base of the 2D colliders: a box of size 1 around the object unless the subtype says otherwise.</summary>
	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
		Vector2 _offset;
		public Vector2 offset { get { return _offset; } set { _offset = value; Transform._version++; } }
		public PhysicsMaterial2D sharedMaterial { get; set; }
		internal virtual Vector2 _size { get { return Vector2.one; } }
		internal Rigidbody2D attachedRigidbody { get { return _gameObject.GetComponentInParent<Rigidbody2D>(); } }

		/// <summary>World axis-aligned bounds of the (rotated, scaled) box.</summary>
		public Bounds bounds
		{
			get
			{
				var t = transform;
				var h = _size * 0.5f;
				var b = new Bounds(t.TransformPoint(offset), Vector3.zero);
				for (int i = 0; i < 4; i++)
				{
					var corner = offset + new Vector2((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y);
					b.Encapsulate(t.TransformPoint(corner));
				}
				var c = b.center; c.z = t.position.z; b.center = c;
				return b;
			}
		}
	}

	/// <summary>A box collider of the given size.</summary>
	public class BoxCollider2D : Collider2D
	{
		Vector2 _boxSize = Vector2.one;
		public Vector2 size { get { return _boxSize; } set { _boxSize = value; Transform._version++; } }
		internal override Vector2 _size { get { return size; } }
	}

	/// <summary>Pins its body at a point: the body keeps its anchor on connectedAnchor (world) and only turns.</summary>
	public class HingeJoint2D : Behaviour
	{
		public Vector2 anchor { get; set; }
		public Vector2 connectedAnchor { get; set; }
	}

	/// <summary>A contact handed to OnCollisionEnter2D/Exit2D.</summary>
	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
		internal Rigidbody2D rigidbody;
		public Vector2 relativeVelocity { get; internal set; }
		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
	}

	/// <summary>A raycast hit (collider null when nothing was hit).</summary>
	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Vector2 point { get; internal set; }
		internal float distance;
	}

	/// <summary>The physics step, gravity and raycasts.</summary>
	public static class Physics2D
	{
		public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);
		const int _DEFAULT_RAYCAST_LAYERS = ~(1 << 2);
		const float _CONTACT = 0.01f;
		static HashSet<(Collider2D, Collider2D)> _contacts = new HashSet<(Collider2D, Collider2D)>();
		static HashSet<(Collider2D, Collider2D)> _triggers = new HashSet<(Collider2D, Collider2D)>();
		static readonly Dictionary<Rigidbody2D, Vector2> _impact = new Dictionary<Rigidbody2D, Vector2>();
		static readonly List<(Collider2D c, Bounds b)> _rayColliders = new List<(Collider2D, Bounds)>();
		static int _rayVersion = -1;

		internal static void _Reset()
		{
			gravity = new Vector2(0f, -9.81f);
			_contacts.Clear(); _triggers.Clear(); _impact.Clear(); _rayColliders.Clear(); _rayVersion = -1;
		}

		/// <summary>Layers collide with themselves and with Default.</summary>
		static bool _IgnoreLayerCollision(int a, int b) { return !(a == b || a == 0 || b == 0); }

		static bool _Live(Collider2D c) { return c._enabled && !c._destroyed && c._gameObject.activeInHierarchy; }

		/// <summary>One fixed step: move dynamic bodies, rest them on what they hit, then raise contact and trigger messages.</summary>
		internal static void _Step(float dt)
		{
			var colliders = World.AllComponents().OfType<Collider2D>().Where(_Live).ToList();
			var bodyOf = colliders.ToDictionary(c => c, c => c.attachedRigidbody);
			var owned = Enumerable.Range(0, colliders.Count).ToLookup(i => bodyOf[colliders[i]]);
			var bodies = World.AllComponents().OfType<Rigidbody2D>()
				.Where(b => b.bodyType == RigidbodyType2D.Dynamic && b._gameObject.activeInHierarchy)
				.OrderBy(b => b.transform.position.y).ToList();
			_impact.Clear();
			foreach (var k in World.AllComponents().OfType<Rigidbody2D>())
			{
				// a kinematic body only goes where its velocity takes it
				if (k.bodyType != RigidbodyType2D.Kinematic || !k._gameObject.activeInHierarchy) continue;
				if (k.velocity != Vector2.zero) k.transform.position += (Vector3)(k.velocity * dt);
				if (k.angularVelocity != 0f) k.transform.Rotate(new Vector3(0f, 0f, k.angularVelocity * dt), Space.World);
			}
			// each collider's bounds, refreshed when its body moves
			var bounds = colliders.Select(c => c.bounds).ToArray();
			foreach (var b in bodies)
			{
				var v = b.velocity + (gravity * b.gravityScale + b._force / Mathf.Max(b.mass, 1e-4f)) * dt;
								float av = (b.angularVelocity + b._torque * Mathf.Rad2Deg / Mathf.Max(b.mass, 1e-4f) * dt) / (1f + dt * b.angularDrag);
				b._force = Vector2.zero; b._torque = 0f;
				_impact[b] = v;
				var own = owned[b];
				var hinge = b._gameObject._Find<HingeJoint2D>();
				if (hinge != null && hinge._enabled)
				{
					// swings about the pin: gravity's torque on the body's centre, as on a point mass
					var r = (Vector2)b.transform.position - (Vector2)b.transform.TransformPoint(hinge.anchor);
					var g = gravity * b.gravityScale;
					float r2 = Mathf.Max(r.sqrMagnitude, 1e-4f);
					av += (r.x * g.y - r.y * g.x) / r2 * Mathf.Rad2Deg * dt;
					b.transform.Rotate(new Vector3(0f, 0f, av * dt), Space.World);
					var anchorWorld = b.transform.TransformPoint(hinge.anchor);
					b.transform.position += (Vector3)(hinge.connectedAnchor - (Vector2)anchorWorld);
					b.velocity = Vector2.zero;
					b.angularVelocity = av;
					_Refresh(colliders, bounds, own);
					continue;
				}
				b.transform.Rotate(new Vector3(0f, 0f, av * dt), Space.World);
				// x then y, each pushed back out of what it overlaps
				b.transform.position += new Vector3(v.x * dt, 0f, 0f);
				_Refresh(colliders, bounds, own);
				float push = _Overlap(colliders, bounds, bodyOf, own, 0);
				if (push != 0f) { b.transform.position += new Vector3(push, 0f, 0f); v.x = 0f; }
				b.transform.position += new Vector3(0f, v.y * dt, 0f);
				_Refresh(colliders, bounds, own);
				push = _Overlap(colliders, bounds, bodyOf, own, 1);
				if (push != 0f) { b.transform.position += new Vector3(0f, push, 0f); v.y = 0f; av *= 0.5f; v.x *= 0.9f; _Refresh(colliders, bounds, own); }
				b.velocity = v;
				b.angularVelocity = av;
			}
			_RaiseContacts(colliders, bodyOf, bounds);
		}

		/// <summary>Recomputes the bounds of the colliders a body carries, after it moved.</summary>
		static void _Refresh(List<Collider2D> colliders, Bounds[] bounds, IEnumerable<int> own)
		{
			foreach (var i in own) bounds[i] = colliders[i].bounds;
		}

		/// <summary>How far to move along the axis so the body's own solid colliders overlap no solid one of another body (0 if none): each
		/// overlap pushes away from the other box's centre. The x pass leaves to the y pass the overlaps that are
		/// shallower in y (a body resting on or sunk into another is pushed up, not aside).</summary>
		static float _Overlap(List<Collider2D> colliders, Bounds[] bounds, Dictionary<Collider2D, Rigidbody2D> bodyOf, IEnumerable<int> own, int axis)
		{
			float push = 0f;
			foreach (var i in own)
			{
				var a = colliders[i];
				if (a.isTrigger) continue;
				var ab = bounds[i];
				for (int j = 0; j < colliders.Count; j++)
				{
					var o = colliders[j];
					var ob = bounds[j];
					if (_Far(ab, ob) || !_Strict(ab, ob) || o.isTrigger || bodyOf[o] == bodyOf[a] || !_LayersCollide(a, o)) continue;
					if (axis == 0 && _Depth(ab, ob, 0) > _Depth(ab, ob, 1)) continue;
					float p = ob.center[axis] < ab.center[axis] ? ob.max[axis] - ab.min[axis] : ob.min[axis] - ab.max[axis];
					if (Mathf.Abs(p) > Mathf.Abs(push)) push = p;
				}
			}
			return push;
		}

		static float _Depth(Bounds a, Bounds b, int axis) { return Mathf.Min(a.max[axis] - b.min[axis], b.max[axis] - a.min[axis]); }

		static bool _LayersCollide(Collider2D a, Collider2D b) { return !_IgnoreLayerCollision(a._gameObject.layer, b._gameObject.layer); }

		static bool _Strict(Bounds a, Bounds b)
		{
			const float e = 1e-4f;
			return a.min.x < b.max.x - e && a.max.x > b.min.x + e && a.min.y < b.max.y - e && a.max.y > b.min.y + e;
		}
		/// <summary>More than a unit apart on an axis: boxes that can neither touch nor overlap (a quick test before the exact ones).</summary>
		static bool _Far(Bounds a, Bounds b)
		{
			return Math.Abs(a.center.x - b.center.x) > a.extents.x + b.extents.x + 1f || Math.Abs(a.center.y - b.center.y) > a.extents.y + b.extents.y + 1f;
		}
		static bool _Touching(Bounds a, Bounds b)
		{
			return a.min.x <= b.max.x + _CONTACT && a.max.x >= b.min.x - _CONTACT && a.min.y <= b.max.y + _CONTACT && a.max.y >= b.min.y - _CONTACT
				&& (Mathf.Min(a.max.x, b.max.x) - Mathf.Max(a.min.x, b.min.x) > -_CONTACT / 2f)
				&& (Mathf.Min(a.max.y, b.max.y) - Mathf.Max(a.min.y, b.min.y) > -_CONTACT / 2f);
		}

		static void _RaiseContacts(List<Collider2D> colliders, Dictionary<Collider2D, Rigidbody2D> bodyOf, Bounds[] bounds)
		{
			var contacts = new HashSet<(Collider2D, Collider2D)>();
			var triggers = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					if (_Far(bounds[i], bounds[j])) continue;
					Collider2D a = colliders[i], b = colliders[j];
					Rigidbody2D ra = bodyOf[a], rb = bodyOf[b];
					if (ra != null && ra == rb) continue;
					if (ra == null && rb == null) continue;
					if (!_LayersCollide(a, b)) continue;
					if (a.isTrigger || b.isTrigger)
					{
						if (_Strict(bounds[i], bounds[j])) triggers.Add(_Key(a, b));
					}
					else if (_Dynamic(ra) || _Dynamic(rb))
					{
						if (_Touching(bounds[i], bounds[j])) contacts.Add(_Key(a, b));
					}
				}
			}
			foreach (var p in contacts.Where(p => !_contacts.Contains(p)).ToArray()) _Collision(p, "OnCollisionEnter2D", bodyOf);
			foreach (var p in _contacts.Where(p => !contacts.Contains(p)).ToArray()) _Collision(p, "OnCollisionExit2D", bodyOf);
			foreach (var p in triggers.Where(p => !_triggers.Contains(p)).ToArray()) _Trigger(p, "OnTriggerEnter2D");
			foreach (var p in triggers.Where(p => _triggers.Contains(p)).ToArray()) _Trigger(p, "OnTriggerStay2D");
			foreach (var p in _triggers.Where(p => !triggers.Contains(p)).ToArray()) _Trigger(p, "OnTriggerExit2D");
			_contacts = contacts;
			_triggers = triggers;
		}

		static bool _Dynamic(Rigidbody2D b) { return b != null && b.bodyType == RigidbodyType2D.Dynamic; }
		static (Collider2D, Collider2D) _Key(Collider2D a, Collider2D b) { return a._id < b._id ? (a, b) : (b, a); }

		static Vector2 _Velocity(Rigidbody2D b)
		{
			if (b == null || b._destroyed) return Vector2.zero;
			return _impact.TryGetValue(b, out var v) ? v : b.velocity;
		}

		static void _Collision((Collider2D a, Collider2D b) p, string message, Dictionary<Collider2D, Rigidbody2D> bodyOf)
		{
			bodyOf.TryGetValue(p.a, out var ra); bodyOf.TryGetValue(p.b, out var rb);
			if (ra == null && !p.a._destroyed) ra = p.a.attachedRigidbody;
			if (rb == null && !p.b._destroyed) rb = p.b.attachedRigidbody;
			var rel = _Velocity(rb) - _Velocity(ra);
			_Send(p.a, ra, message, new Collision2D { collider = p.b, rigidbody = rb, relativeVelocity = -rel });
			_Send(p.b, rb, message, new Collision2D { collider = p.a, rigidbody = ra, relativeVelocity = rel });
		}

		static void _Trigger((Collider2D a, Collider2D b) p, string message)
		{
			_Send(p.a, p.a._destroyed ? null : p.a.attachedRigidbody, message, p.b);
			_Send(p.b, p.b._destroyed ? null : p.b.attachedRigidbody, message, p.a);
		}

		/// <summary>Sends the message to the collider's object and, if other, its body's object.</summary>
		static void _Send(Collider2D c, Rigidbody2D body, string message, object arg)
		{
			if (c._destroyed || c._gameObject == null) return;
			var targets = new List<GameObject> { c._gameObject };
			if (body != null && !body._destroyed && body._gameObject != c._gameObject) targets.Add(body._gameObject);
			foreach (var go in targets)
				foreach (var comp in go._components.ToArray())
					if (comp is MonoBehaviour mb && !mb._destroyed && mb._awoken) Messages.Send(mb, message, arg);
		}

		/// <summary>The live colliders and their bounds, kept while Transform._version stays: raycasts in a row with no change between reuse them.</summary>
		static List<(Collider2D c, Bounds b)> _RayColliders()
		{
			if (_rayVersion != Transform._version)
			{
				_rayVersion = Transform._version;
				_rayColliders.Clear();
				_rayColliders.AddRange(World.AllComponents().OfType<Collider2D>().Where(_Live).Select(c => (c, c.bounds)));
			}
			return _rayColliders;
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) { return Raycast(origin, direction, distance, _DEFAULT_RAYCAST_LAYERS); }
		/// <summary>The nearest collider whose bounds the ray enters within distance.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			var hits = RaycastAll(origin, direction, distance, layerMask);
			return hits.Length > 0 ? hits[0] : new RaycastHit2D();
		}
		/// <summary>All colliders on the masked layers whose bounds the ray crosses within distance, nearest first.</summary>
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			var d = direction.normalized;
			var hits = new List<RaycastHit2D>();
			foreach (var (c, b) in _RayColliders())
			{
				if ((layerMask & (1 << c._gameObject.layer)) == 0) continue;
				float tMin = 0f, tMax = distance;
				bool miss = false;
				for (int axis = 0; axis < 2 && !miss; axis++)
				{
					float o = origin[axis], dir = d[axis], lo = b.min[axis], hi = b.max[axis];
					if (Mathf.Abs(dir) < 1e-8f) { if (o < lo || o > hi) miss = true; continue; }
					float t1 = (lo - o) / dir, t2 = (hi - o) / dir;
					if (t1 > t2) { var tmp = t1; t1 = t2; t2 = tmp; }
					if (t1 > tMin) tMin = t1;
					if (t2 < tMax) tMax = t2;
					if (tMin > tMax) miss = true;
				}
				if (miss) continue;
				hits.Add(new RaycastHit2D { collider = c, point = origin + d * tMin, distance = tMin });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}
	}
}
