// Stand-in for the Unity engine: rigid bodies moved by velocity and gravity each fixed step; no collision
// detection (the host delivers collisions and triggers with Collision and Collider).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		static readonly List<Rigidbody> sBodies = new List<Rigidbody>();

		public Vector3 velocity, angularVelocity;
		public float mass = 1;
		public bool useGravity = true, isKinematic;
		public RigidbodyConstraints constraints;

		public Rigidbody() { sBodies.Add(this); }

		protected internal override void OnCloned(Object source) { sBodies.Add(this); }

		/// <summary>
		/// Torque goes through the same mass division as force, whereas Unity divides torque by the
		/// inertia tensor.
		/// </summary>
		Vector3 Change(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Impulse: return force / mass;
				case ForceMode.VelocityChange: return force;
				case ForceMode.Acceleration: return force * Time.fixedDeltaTime;
				default: return force / mass * Time.fixedDeltaTime;
			}
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { velocity += Change(force, mode); }

		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
		{
			AddForce(force, mode);
			AddTorque(Vector3.Cross(position - transform.position, force), mode);
		}

		/// <summary>The spin is capped at 7 radians a second, Unity's default maxAngularVelocity.</summary>
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			angularVelocity += Change(torque, mode);
			if (angularVelocity.magnitude > 7)
				angularVelocity = angularVelocity.normalized * 7;
		}

		static Vector3 Free(Vector3 v, RigidbodyConstraints c, int shift)
		{
			return new Vector3(((int)c >> shift & 2) != 0 ? 0 : v.x, ((int)c >> shift & 4) != 0 ? 0 : v.y, ((int)c >> shift & 8) != 0 ? 0 : v.z);
		}

		/// <summary>One fixed step: gravity, then position += velocity * dt, for every live active non-kinematic body.</summary>
		internal static void Step(float dt)
		{
			sBodies.RemoveAll(b => b == null);
			foreach (Rigidbody b in sBodies.ToArray())
			{
				if (b.isKinematic || (object)b.gameObject == null || !b.gameObject.activeInHierarchy || Engine.IsPrefab(b.gameObject))
					continue;
				if (b.useGravity)
					b.velocity += Physics.gravity * dt;
				b.velocity = Free(b.velocity, b.constraints, 0);
				// Nothing damps the spin between steps, unlike Unity, whose default angular drag
				// of 0.05 slows it. The 7 rad/s cap is applied only in AddTorque, while Unity's
				// limit holds on every step.
				b.angularVelocity = Free(b.angularVelocity, b.constraints, 3);
				b.transform.position += b.velocity * dt;
				if (b.angularVelocity != Vector3.zero)
					b.transform.rotation = Quaternion.Euler(b.angularVelocity * dt * Mathf.Rad2Deg) * b.transform.rotation;
			}
		}

		internal static void Reset() { sBodies.Clear(); Physics.gravity = new Vector3(0, -9.81f, 0); }
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider { }

	public struct ContactPoint
	{
		public Vector3 normal;

		public ContactPoint(Vector3 normal) { this.normal = normal; }
	}

	/// <summary>Host: what the start hands to OnCollisionEnter; one contact per normal.</summary>
	public class Collision
	{
		public readonly GameObject gameObject;
		public readonly ContactPoint[] contacts;

		public Collision(GameObject other, params Vector3[] normals)
		{
			gameObject = other;
			contacts = Array.ConvertAll(normals, n => new ContactPoint(n));
		}
	}
}
