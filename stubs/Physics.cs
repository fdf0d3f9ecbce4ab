// Stand-in for the Unity engine's 2D physics: bodies that move under gravity, drag and forces each
// fixed step. There is no collision detection: contacts come from the host (Host.Hit, Host.Trigger).
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component
	{
		public static readonly Vector2 gravity = new Vector2(0, -9.81f);
		public Vector2 velocity;
		public float angularVelocity;
		public float gravityScale = 1;
		public float drag;
		public float mass = 1;
		Vector2 force;
		float torque;

		public Vector2 position { get { return transform.position; } }

		public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
		{
			if (mode == ForceMode2D.Impulse) velocity += f / mass;
			else force += f;
		}

		/// <summary>A force in the body's own frame, turned by its rotation.</summary>
		public void AddRelativeForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
		{
			double a = transform.rotation.eulerAngles.z * System.Math.PI / 180;
			AddForce(new Vector2((float)(f.x * System.Math.Cos(a) - f.y * System.Math.Sin(a)), (float)(f.x * System.Math.Sin(a) + f.y * System.Math.Cos(a))), mode);
		}

		public void AddTorque(float t) { torque += t; }

		internal void Step(float dt)
		{
			velocity += (gravity * gravityScale + force / mass) * dt;
			velocity *= 1f / (1f + drag * dt);
			angularVelocity += torque / mass * dt;
			transform.position += (Vector3)(velocity * dt);
			transform.localRotation = transform.localRotation * Quaternion.Euler(new Vector3(0, 0, angularVelocity * dt));
			force = Vector2.zero;
			torque = 0;
		}
	}

	public class Collider2D : Behaviour
	{
		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public class BoxCollider2D : Collider2D { }

	public class Collision2D
	{
		public GameObject gameObject { get; }
		public Vector2 relativeVelocity { get; }

		public Collision2D(GameObject other, Vector2 relativeVelocity)
		{
			gameObject = other;
			this.relativeVelocity = relativeVelocity;
		}
	}

	public static class Physics2D
	{
		/// <summary>The enabled colliders of active objects that reach into the circle.</summary>
		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
		{
			return Host.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider2D>()
				.Where(c => c.enabled && Vector2.Distance(c.transform.position, point) <= radius + (c is CircleCollider2D cc ? cc.radius : 0))
				.ToArray();
		}
	}
}
