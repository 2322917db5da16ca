// Stand-in for the engine's physics and terrain (UnityEngine): box and terrain colliders, rays,
// rigidbodies that move by their velocity, joints that carry their body, wheel colliders that keep
// what the scripts hand them, and trigger and collision messages for overlapping boxes. No forces,
// gravity or collision response.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody> (); } }

		internal bool Usable { get { return enabled && !destroyed && go.Live && go.activeInHierarchy; } }

		internal virtual bool Ray (Vector3 o, Vector3 d, float max, out float t) { t = 0; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal Vector3 Center { get { return transform.TransformPoint (center); } }

		internal Vector3 Half {
			get {
				Vector3 s = Vector3.Scale (transform.lossyScale, size) * 0.5f;
				return new Vector3 (Math.Abs (s.x), Math.Abs (s.y), Math.Abs (s.z));
			}
		}

		internal Vector3 Axis (int i) { return transform.rotation * (i == 0 ? Vector3.right : i == 1 ? Vector3.up : Vector3.forward); }

		internal Vector3 Closest (Vector3 p)
		{
			Vector3 c = Center, h = Half, q = c;
			for (int i = 0; i < 3; i++)
				q += Axis (i) * Mathf.Clamp (Vector3.Dot (p - c, Axis (i)), -h [i], h [i]);
			return q;
		}

		/// A ray that starts inside the box does not hit it.
		internal override bool Ray (Vector3 o, Vector3 d, float max, out float t)
		{
			Vector3 h = Half, c = Center;
			float near = 0, far = max;
			bool inside = true;
			t = 0;
			for (int i = 0; i < 3; i++) {
				Vector3 a = Axis (i);
				float p = Vector3.Dot (o - c, a), q = Vector3.Dot (d, a);
				inside &= Math.Abs (p) <= h [i];
				if (Math.Abs (q) < 1E-08f) {
					if (Math.Abs (p) > h [i])
						return false;
					continue;
				}
				float t1 = (-h [i] - p) / q, t2 = (h [i] - p) / q;
				near = Math.Max (near, Math.Min (t1, t2));
				far = Math.Min (far, Math.Max (t1, t2));
			}
			t = near;
			return !inside && near <= far;
		}
	}

	public class TerrainCollider : Collider
	{
		/// Hits the surface from above; a ray that starts below it passes.
		internal override bool Ray (Vector3 o, Vector3 d, float max, out float t)
		{
			Terrain terrain = GetComponent<Terrain> ();
			t = 0;
			if (terrain == null || terrain.Height (o) > o.y)
				return false;
			if (Math.Abs (d.x) < 1E-06f && Math.Abs (d.z) < 1E-06f) {
				t = o.y - terrain.Height (o);
				return d.y < 0 && !float.IsInfinity (t) && t <= max;
			}
			// Sloping rays are marched in 0.05 steps only up to 1000 units, so terrain farther
			// away is missed even when maxDistance allows it, unlike Unity's raycasts, which reach
			// any distance.
			for (t = 0; t <= Math.Min (max, 1000f); t += 0.05f)
				if (terrain.Height (o + d * t) >= (o + d * t).y) {
					for (float lo = Math.Max (0, t - 0.05f), i = 0; i < 20; i++) {
						float mid = (lo + t) / 2;
						if (terrain.Height (o + d * mid) >= (o + d * mid).y)
							t = mid;
						else
							lo = mid;
					}
					return t <= max;
				}
			return false;
		}
	}

	public struct WheelHit
	{
		public Vector3 point;
	}

	public class WheelCollider : Collider
	{
		public float radius = 0.5f;
		/// <summary>
		/// These values are only stored: unlike Unity's wheel simulation, the torques and steer
		/// angle never move or turn the body here.
		/// </summary>
		public float motorTorque, brakeTorque, steerAngle;

		/// From the body's speed along the wheel's forward axis.
		public float rpm {
			get {
				Rigidbody rb = attachedRigidbody;
				return rb == null ? 0 : Vector3.Dot (rb.velocity, transform.forward) / (2 * Mathf.PI * radius) * 60;
			}
		}

		public bool GetGroundHit (out WheelHit hit)
		{
			RaycastHit h;
			bool found = Physics.Raycast (transform.position, Vector3.down, out h, radius);
			hit = new WheelHit { point = h.point };
			return found;
		}
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotation = 112
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 centerOfMass;
		public bool isKinematic;
		/// <summary>
		/// Nothing reads useGravity, so bodies never fall, unlike Unity, where a non-kinematic body
		/// with gravity on speeds up downward each physics step.
		/// </summary>
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		[NonSerialized] internal Vector3? last;
	}

	public class Joint : Component
	{
		Rigidbody body;
		Vector3 offset;

		/// Keeps this object's body at the offset it has now from the connected body.
		public Rigidbody connectedBody {
			get { return body; }
			set {
				body = value;
				if (value != null)
					offset = Quaternion.Inverse (value.transform.rotation) * (transform.position - value.transform.position);
			}
		}

		internal bool Holds { get { return body != null; } }

		internal void Carry ()
		{
			Rigidbody own = GetComponent<Rigidbody> ();
			if (own != null)
				own.transform.position = body.transform.position + body.transform.rotation * offset;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;

		public Transform transform {
			get {
				Rigidbody rb = collider.attachedRigidbody;
				return rb != null ? rb.transform : collider.transform;
			}
		}
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
	}

	public static class LayerMask
	{
		internal static Dictionary<string, int> layers = new Dictionary<string, int> ();
		static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

		public static int NameToLayer (string name)
		{
			int i = Array.IndexOf (builtIn, name);
			if (i >= 0)
				return i;
			return layers.TryGetValue (name, out i) ? i : -1;
		}
	}

	public static class Physics
	{
		internal static Dictionary<long, bool> pairs = new Dictionary<long, bool> ();

		static List<T> All<T> () where T : Component
		{
			List<T> list = new List<T> ();
			foreach (GameObject g in Engine.objects)
				if (g.Live && g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is T && !c.destroyed)
							list.Add ((T)c);
			return list;
		}

		public static RaycastHit[] RaycastAll (Vector3 origin, Vector3 direction) { return RaycastAll (origin, direction, float.PositiveInfinity); }

		public static RaycastHit[] RaycastAll (Vector3 origin, Vector3 direction, float maxDistance)
		{
			List<RaycastHit> hits = new List<RaycastHit> ();
			Vector3 d = direction.normalized;
			foreach (Collider c in All<Collider> ()) {
				float t;
				if (c.enabled && !(c is WheelCollider) && c.Ray (origin, d, maxDistance, out t))
					hits.Add (new RaycastHit { point = origin + d * t, distance = t, collider = c });
			}
			return hits.ToArray ();
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast (origin, direction, out hitInfo, float.PositiveInfinity); }

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit ();
			bool found = false;
			foreach (RaycastHit h in RaycastAll (origin, direction, maxDistance))
				if (!found || h.distance < hitInfo.distance) {
					hitInfo = h;
					found = true;
				}
			return found;
		}

		/// One fixed step: bodies move, velocities follow the moves, overlapping boxes get messages.
		internal static void Step ()
		{
			List<Rigidbody> bodies = All<Rigidbody> ();
			foreach (Joint j in All<Joint> ())
				if (j.Holds)
					j.Carry ();
			foreach (Rigidbody rb in bodies) {
				Joint j = rb.GetComponent<Joint> ();
				if (!rb.isKinematic && rb.transform.parent == null && (j == null || !j.Holds)) {
					Vector3 v = rb.velocity;
					for (int i = 0; i < 3; i++)
						if (((int)rb.constraints & 2 << i) != 0)
							v [i] = 0;
					rb.transform.position += v * Engine.FixedDt;
				}
			}
			foreach (Rigidbody rb in bodies) {
				Vector3 p = rb.transform.position;
				rb.velocity = rb.last.HasValue ? (p - rb.last.Value) / Engine.FixedDt : rb.velocity;
				rb.last = p;
			}
			Contacts ();
		}

		static void Contacts ()
		{
			// Only pairs of box colliders are tested, so a box resting on a TerrainCollider gets
			// no collision message here, unlike Unity.
			List<BoxCollider> boxes = All<BoxCollider> ().FindAll (b => b.enabled);
			Rigidbody[] bodies = boxes.ConvertAll (b => b.attachedRigidbody).ToArray ();
			Dictionary<long, bool> now = new Dictionary<long, bool> ();
			for (int i = 0; i < boxes.Count; i++)
				for (int k = i + 1; k < boxes.Count; k++) {
					BoxCollider a = boxes [i], b = boxes [k];
					Rigidbody ra = bodies [i], rb = bodies [k];
					if (ra == null && rb == null || ra == rb || !Overlap (a, b))
						continue;
					long key = (long)Math.Min (a.id, b.id) << 32 | (uint)Math.Max (a.id, b.id);
					bool trigger = a.isTrigger || b.isTrigger, seen = pairs.ContainsKey (key);
					now [key] = trigger;
					if (trigger) {
						Tell (a, ra, seen ? "OnTriggerStay" : "OnTriggerEnter", b);
						Tell (b, rb, seen ? "OnTriggerStay" : "OnTriggerEnter", a);
					} else if (!seen) {
						Vector3 va = ra == null ? Vector3.zero : ra.velocity, vb = rb == null ? Vector3.zero : rb.velocity;
						Vector3 onB = b.Closest (a.Center);
						ContactPoint[] cp = { new ContactPoint { point = (onB + a.Closest (onB)) / 2 } };
						Tell (a, ra, "OnCollisionEnter", new Collision { gameObject = b.gameObject, collider = b, relativeVelocity = va - vb, contacts = cp });
						Tell (b, rb, "OnCollisionEnter", new Collision { gameObject = a.gameObject, collider = a, relativeVelocity = vb - va, contacts = cp });
					}
				}
			foreach (KeyValuePair<long, bool> p in pairs)
				if (p.Value && !now.ContainsKey (p.Key)) {
					BoxCollider a = Find (boxes, p.Key >> 32), b = Find (boxes, p.Key & 0xffffffffL);
					if (a != null && b != null) {
						Tell (a, a.attachedRigidbody, "OnTriggerExit", b);
						Tell (b, b.attachedRigidbody, "OnTriggerExit", a);
					}
				}
			pairs = now;
		}

		static BoxCollider Find (List<BoxCollider> boxes, long id) { return boxes.Find (b => b.id == id); }

		static void Tell (Collider self, Rigidbody rb, string message, object arg)
		{
			Send (self.gameObject, message, arg);
			if (rb != null && rb.gameObject != self.gameObject)
				Send (rb.gameObject, message, arg);
		}

		static void Send (GameObject g, string message, object arg)
		{
			foreach (Component c in g.components.ToArray ()) {
				MonoBehaviour m = c as MonoBehaviour;
				// Disabled behaviours are skipped here, whereas Unity also delivers trigger and
				// collision messages to disabled MonoBehaviours.
				if (m != null && m.enabled && m.awoken && !m.destroyed)
					Engine.Call (m, message, arg);
			}
		}

		/// Separating axis test of two oriented boxes.
		static bool Overlap (BoxCollider a, BoxCollider b)
		{
			Vector3 ha = a.Half, hb = b.Half, d = b.Center - a.Center;
			List<Vector3> axes = new List<Vector3> ();
			for (int i = 0; i < 3; i++) {
				axes.Add (a.Axis (i));
				axes.Add (b.Axis (i));
				for (int k = 0; k < 3; k++)
					axes.Add (Vector3.Cross (a.Axis (i), b.Axis (k)));
			}
			foreach (Vector3 ax in axes) {
				if (ax.sqrMagnitude < 1E-08f)
					continue;
				Vector3 n = ax.normalized;
				float ra = 0, rb = 0;
				for (int i = 0; i < 3; i++) {
					ra += ha [i] * Math.Abs (Vector3.Dot (a.Axis (i), n));
					rb += hb [i] * Math.Abs (Vector3.Dot (b.Axis (i), n));
				}
				if (Math.Abs (Vector3.Dot (d, n)) > ra + rb)
					return false;
			}
			return true;
		}
	}

	public class TerrainData : Object
	{
		float[,] heights = new float[1, 1];
		public Vector3 size = new Vector3 (1, 1, 1);

		public int heightmapResolution {
			get { return heights.GetLength (0); }
			// Any value is taken as the grid size, whereas Unity clamps and rounds
			// heightmapResolution to a power of two plus one.
			set { heights = new float[value, value]; }
		}

		/// Heights 0..1 of size.y, indexed [z, x].
		public float[,] GetHeights (int xBase, int yBase, int width, int height)
		{
			float[,] r = new float[height, width];
			for (int z = 0; z < height; z++)
				for (int x = 0; x < width; x++)
					r [z, x] = heights [yBase + z, xBase + x];
			return r;
		}

		public void SetHeights (int xBase, int yBase, float[,] values)
		{
			for (int z = 0; z < values.GetLength (0); z++)
				for (int x = 0; x < values.GetLength (1); x++)
					heights [yBase + z, xBase + x] = values [z, x];
		}

		internal float Sample (float u, float v)
		{
			int n = heightmapResolution - 1;
			u = Mathf.Clamp (u * n, 0, n);
			v = Mathf.Clamp (v * n, 0, n);
			int x = Math.Min ((int)u, n - 1), z = Math.Min ((int)v, n - 1);
			float fx = u - x, fz = v - z;
			if (n == 0)
				return heights [0, 0] * size.y;
			float a = heights [z, x] + (heights [z, x + 1] - heights [z, x]) * fx;
			float b = heights [z + 1, x] + (heights [z + 1, x + 1] - heights [z + 1, x]) * fx;
			return (a + (b - a) * fz) * size.y;
		}
	}

	public class Terrain : Behaviour
	{
		public TerrainData terrainData;

		/// World height of the surface under p; minus infinity outside the terrain.
		internal float Height (Vector3 p)
		{
			Vector3 o = transform.position, s = terrainData.size;
			float u = (p.x - o.x) / s.x, v = (p.z - o.z) / s.z;
			return u < 0 || u > 1 || v < 0 || v > 1 ? float.NegativeInfinity : o.y + terrainData.Sample (u, v);
		}
	}
}
