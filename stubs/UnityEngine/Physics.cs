// Stand-in for the Unity engine, which these machines lack: plain physics of spheres and
// axis-aligned boxes, rays, and the camera.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 center;
		/// <summary>
		/// Transform scale is not applied to center here, nor to radius or size below. Unity, by
		/// contrast, scales colliders with their transform.
		/// </summary>
		internal Vector3 Center { get { return transform.position + transform.rotation * center; } }
		// The point of the collider nearest to p.
		internal virtual Vector3 Closest(Vector3 p) { return p; }
		internal bool Holds(Vector3 p) { return (Closest(p) - p).magnitude < 1e-5f; }
		// How far along the ray it is entered, or null.
		internal virtual float? Enter(Ray ray) { return null; }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override Vector3 Closest(Vector3 p)
		{
			var d = p - Center;
			return d.magnitude <= radius ? p : Center + d.normalized * radius;
		}
		internal override float? Enter(Ray ray)
		{
			var d = ray.origin - Center;
			float b = Vector3.Dot(d, ray.direction), c = Vector3.Dot(d, d) - radius * radius, disc = b * b - c;
			if (disc < 0)
				return null;
			float t = -b - (float)Math.Sqrt(disc);
			return t >= 0 ? t : (float?)null;
		}
	}

	/// <summary>
	/// The box stays axis-aligned whatever the transform's rotation, unlike Unity's BoxCollider,
	/// which turns with it.
	/// </summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal Vector3 Min { get { return Center - size / 2; } }
		internal Vector3 Max { get { return Center + size / 2; } }
		internal override Vector3 Closest(Vector3 p)
		{
			Vector3 lo = Min, hi = Max;
			return new Vector3(Math.Clamp(p.x, lo.x, hi.x), Math.Clamp(p.y, lo.y, hi.y), Math.Clamp(p.z, lo.z, hi.z));
		}
		internal override float? Enter(Ray ray)
		{
			float near = 0, far = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { Min.x, Min.y, Min.z }, hi = { Max.x, Max.y, Max.z };
			for (int i = 0; i < 3; i++)
			{
				float a = (lo[i] - o[i]) / d[i], b = (hi[i] - o[i]) / d[i];
				if (float.IsNaN(a) || float.IsNaN(b))
					return null;
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			return near <= far ? near : (float?)null;
		}
	}

	/// <summary>
	/// Only velocity is kept, and Step moves the body by it, with no gravity or mass, unlike
	/// Unity's Rigidbody, which falls by default.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		static List<T> Live<T>()
		{
			return Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToList();
		}

		static bool Touch(Collider a, Collider b)
		{
			if (a is SphereCollider s)
				return (b.Closest(s.Center) - s.Center).magnitude <= s.radius;
			if (b is SphereCollider)
				return Touch(b, a);
			BoxCollider p = (BoxCollider)a, q = (BoxCollider)b;
			return p.Min.x <= q.Max.x && q.Min.x <= p.Max.x && p.Min.y <= q.Max.y && q.Min.y <= p.Max.y && p.Min.z <= q.Max.z && q.Min.z <= p.Max.z;
		}

		// Moves the rigidbodies, then tells each overlapping pair of which one has a Rigidbody.
		internal static void Step()
		{
			// Only enter messages and OnTriggerStay are sent: unlike Unity, nothing here sends
			// OnTriggerExit, OnCollisionStay or OnCollisionExit.
			var bodies = Live<Rigidbody>();
			foreach (var body in bodies)
				body.transform.position += body.velocity * Time.deltaTime;
			var moving = new HashSet<GameObject>(bodies.Select(body => body.gameObject));
			var all = Live<Collider>();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					GameObject ga = a.gameObject, gb = b.gameObject;
					if (ga == gb || !ga.activeInHierarchy || !gb.activeInHierarchy || !moving.Contains(ga) && !moving.Contains(gb) || !Touch(a, b))
						continue;
					bool first = now.Add((a, b)) && !contacts.Contains((a, b));
					if (a.isTrigger || b.isTrigger)
					{
						if (first)
						{
							Engine.Send(ga, "OnTriggerEnter", b);
							Engine.Send(gb, "OnTriggerEnter", a);
						}
						Engine.Send(ga, "OnTriggerStay", b);
						Engine.Send(gb, "OnTriggerStay", a);
					}
					else if (first)
					{
						Engine.Send(ga, "OnCollisionEnter", new Collision { collider = b });
						Engine.Send(gb, "OnCollisionEnter", new Collision { collider = a });
					}
				}
			contacts = now;
		}

		// The nearest collider ahead; one that holds the origin is not hit.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (var c in Live<Collider>().Where(c => !c.Holds(ray.origin)))
			{
				var t = c.Enter(ray);
				if (t < best)
				{
					best = t.Value;
					hitInfo = new RaycastHit { point = ray.origin + ray.direction * best, collider = c };
				}
			}
			return hitInfo.collider != null;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(new Ray(origin, direction), out hitInfo);
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		// The active object tagged "MainCamera" with a Camera.
		public static Camera main
		{
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		// A perspective ray through a pixel of a Screen.width by Screen.height screen.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float h = (float)Math.Tan(fieldOfView * Math.PI / 360);
			var local = new Vector3((position.x / Screen.width * 2 - 1) * h * Screen.width / Screen.height, (position.y / Screen.height * 2 - 1) * h, 1);
			return new Ray(transform.position, transform.rotation * local);
		}
	}
}
