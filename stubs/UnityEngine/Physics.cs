// Stand-in for the Unity engine: plain 2D physics. A Rigidbody2D moves by its velocity and turns by
// its angular velocity each fixed step; there is no gravity and no collision detection: the host
// delivers contacts itself, with SendMessage and a Collision2D it builds. The raycast tests the
// colliders' boxes (position ± half the lossy scale).
using System;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		/// <summary>Degrees per second.</summary>
		public float angularVelocity;
		public float mass = 1;
		public float drag;
		public float angularDrag = 0.05f;
		public float gravityScale = 1;

		public void AddForce(Vector2 force) { velocity += force / mass * Host.StepSeconds; }
		public void AddTorque(float torque) { angularVelocity += torque / mass * Host.StepSeconds; }

		internal void Move(float seconds)
		{
			transform.position += (Vector3)(velocity * seconds);
			if (angularVelocity != 0) transform.rotation = Quaternion.Euler(0, 0, angularVelocity * seconds) * transform.rotation;
		}
	}

	public class Collider2D : Behaviour { }
	public class PolygonCollider2D : Collider2D { }

	public struct ContactPoint2D
	{
		public Vector2 normal;
	}

	public class Collision2D
	{
		public Collider2D collider { get; private set; }
		public ContactPoint2D[] contacts { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }

		/// <summary>A contact with the other collider, one contact point a normal.</summary>
		public Collision2D(Collider2D other, params Vector2[] normals)
		{
			collider = other;
			contacts = Array.ConvertAll(normals, n => new ContactPoint2D { normal = n });
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
	}

	public static class Physics2D
	{
		/// <summary>The nearest enabled collider on a layer in the mask whose box the segment meets.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			Vector2 d = direction.normalized;
			var best = new RaycastHit2D();
			float bestT = float.PositiveInfinity;
			foreach (Collider2D c in Object.FindObjectsOfType(typeof(Collider2D)))
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector2 centre = c.transform.position, half = c.transform.lossyScale * 0.5f;
				float near = 0, far = distance;
				if (Slab(origin.x, d.x, centre.x, Math.Abs(half.x), ref near, ref far)
					&& Slab(origin.y, d.y, centre.y, Math.Abs(half.y), ref near, ref far) && near < bestT)
				{
					bestT = near;
					best.collider = c;
					best.point = origin + d * near;
				}
			}
			return best;
		}

		static bool Slab(float o, float d, float centre, float half, ref float near, ref float far)
		{
			if (Math.Abs(d) < 1e-8f) return Math.Abs(o - centre) <= half;
			float a = (centre - half - o) / d, b = (centre + half - o) / d;
			near = Math.Max(near, Math.Min(a, b));
			far = Math.Min(far, Math.Max(a, b));
			return near <= far;
		}
	}
}
