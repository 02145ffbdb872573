// Stand-in for the Unity engine: rigid bodies, sphere and box colliders, and the trigger and
// collision messages sent when a body's collider starts to overlap another.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Each step moves non-kinematic bodies by velocity and gravity without resolving contacts, and
	/// an overlap sends only its enter message, on the first step it is seen; Unity also pushes
	/// bodies apart and sends stay and exit messages.
	/// </summary>
	public enum ForceMode { Impulse }

	public enum RigidbodyConstraints { None }

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		static HashSet<Tuple<Collider, Collider>> _touching = new HashSet<Tuple<Collider, Collider>>();

		internal static void clear()
		{
			gravity = new Vector3(0f, -9.81f, 0f);
			_touching.Clear();
		}

		internal static void step(float dt)
		{
			List<Component> all = Engine.components.FindAll(c => c.gameObject.activeInHierarchy);
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			foreach (Component c in all) {
				Rigidbody rb = c as Rigidbody;
				if (rb == null) continue;
				if (!rb.isKinematic) {
					if (rb.useGravity) rb.velocity = rb.velocity + gravity * dt;
					rb.transform.position = rb.transform.position + rb.velocity * dt;
					Vector3 turn = rb.angularVelocity * (dt * 57.29578f);
					rb.transform.Rotate(turn.x, turn.y, turn.z);
				}
				Collider a = rb.collider;
				if (a == null) continue;
				foreach (Component o in all) {
					Collider b = o as Collider;
					if (b == null || b.gameObject == rb.gameObject || !b.overlaps(a)) continue;
					Tuple<Collider, Collider> pair = a.id < b.id ? Tuple.Create(a, b) : Tuple.Create(b, a);
					if (now.Add(pair) && !_touching.Contains(pair)) enter(a, b);
				}
			}
			_touching = now;
		}

		static void enter(Collider a, Collider b)
		{
			if (a.isTrigger || b.isTrigger) {
				a.gameObject.SendMessage("OnTriggerEnter", b);
				b.gameObject.SendMessage("OnTriggerEnter", a);
				return;
			}
			Vector3 point = (a.world_center + b.world_center) * 0.5f;
			a.gameObject.SendMessage("OnCollisionEnter", new Collision { transform = b.transform, contacts = new[] { new ContactPoint { point = point } } });
			b.gameObject.SendMessage("OnCollisionEnter", new Collision { transform = a.transform, contacts = new[] { new ContactPoint { point = point } } });
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;
		/// <summary>
		/// Stored but not read by this stub's step; Unity applies it.
		/// </summary>
		public RigidbodyConstraints constraints;

		public Collider collider { get { return GetComponent<Collider>(); } }

		// An impulse away from the point, fading to nothing at the radius.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
		{
			Vector3 d = transform.position - explosionPosition;
			float m = d.magnitude;
			if (m < explosionRadius && m > 0f) velocity = velocity + d * (explosionForce * (1f - m / explosionRadius) / m);
		}

		public void AddTorque(float x, float y, float z) { angularVelocity = angularVelocity + new Vector3(x, y, z); }
	}

	public abstract class Collider : Component
	{
		public bool isTrigger;
		public Vector3 center;

		internal Vector3 world_center { get { return transform.position + center; } }

		// The distance from p to the shape, 0 inside it.
		internal abstract float distance(Vector3 p);

		internal bool overlaps(Collider other)
		{
			SphereCollider s = other as SphereCollider;
			if (s != null) return distance(s.world_center) < s.radius;
			s = this as SphereCollider;
			if (s != null) return other.distance(s.world_center) < s.radius;
			BoxCollider a = (BoxCollider)this, b = (BoxCollider)other;
			Vector3 d = a.world_center - b.world_center;
			return Math.Abs(d.x) * 2f < a.size.x + b.size.x && Math.Abs(d.y) * 2f < a.size.y + b.size.y && Math.Abs(d.z) * 2f < a.size.z + b.size.z;
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override float distance(Vector3 p) { return Math.Max(0f, (p - world_center).magnitude - radius); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1f, 1f, 1f);

		internal override float distance(Vector3 p)
		{
			Vector3 c = world_center;
			Vector3 d = new Vector3(Math.Max(0f, Math.Abs(p.x - c.x) - size.x * 0.5f), Math.Max(0f, Math.Abs(p.y - c.y) - size.y * 0.5f), Math.Max(0f, Math.Abs(p.z - c.z) - size.z * 0.5f));
			return d.magnitude;
		}
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public Transform transform;
		public ContactPoint[] contacts;
	}
}
