// Stand-in for Unity's 2D physics: box colliders, a falling Rigidbody2D with no collisions, and
// Physics2D.Linecast against layer masks.
namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity 2D physics with axis-aligned boxes only. Unlike Unity, a Rigidbody2D starts
	/// kinematic and never collides, and Linecast leaves normal unset.
	/// </summary>
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 offset;
		public Vector2 size = new Vector2(1f, 1f);

		internal Vector2 Min { get { return Corner(-0.5f); } }
		internal Vector2 Max { get { return Corner(0.5f); } }

		Vector2 Corner(float side)
		{
			Vector3 at = transform.position, scale = transform.localScale;
			return new Vector2(at.x + offset.x + side * size.x * System.Math.Abs(scale.x), at.y + offset.y + side * size.y * System.Math.Abs(scale.y));
		}

		internal bool Overlaps(BoxCollider2D other)
		{
			const float touch = 0.001f;
			Vector2 min = Min, max = Max, otherMin = other.Min, otherMax = other.Max;
			return min.x <= otherMax.x + touch && otherMin.x <= max.x + touch && min.y <= otherMax.y + touch && otherMin.y <= max.y + touch;
		}
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic = true;
		public float gravityScale = 1f;
		public Vector2 velocity;
		Vector2 force;
		float torque, angularVelocity;

		public void AddForce(Vector2 value) { force = force + value; }
		public void AddTorque(float value) { torque += value; }

		internal void Simulate(float dt)
		{
			if (isKinematic) return;
			// Gravity is fixed at 9.81 downward times gravityScale. Unity uses the
			// Physics2D.gravity setting instead.
			velocity = velocity + force * dt + new Vector2(0f, -9.81f * gravityScale * dt);
			angularVelocity += torque * dt;
			force = new Vector2(0f, 0f);
			torque = 0f;
			transform.localPosition = transform.localPosition + (Vector3)(velocity * dt);
			transform.rotationZ += angularVelocity * dt;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 normal;
		public float fraction;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		/// <summary>The nearest enabled box on a layer in the mask that the segment touches; a start inside counts.</summary>
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			RaycastHit2D best = new RaycastHit2D { fraction = 2f };
			foreach (BoxCollider2D box in Engine.Colliders())
			{
				if ((layerMask & (1 << box.gameObject.layer)) == 0) continue;
				float t = Hit(start, end, box.Min, box.Max);
				if (t >= 0f && t < best.fraction) best = new RaycastHit2D { collider = box, fraction = t };
			}
			return best.collider == null ? new RaycastHit2D() : best;
		}

		static float Hit(Vector2 start, Vector2 end, Vector2 min, Vector2 max)
		{
			float t0 = 0f, t1 = 1f;
			return Slab(start.x, end.x - start.x, min.x, max.x, ref t0, ref t1) && Slab(start.y, end.y - start.y, min.y, max.y, ref t0, ref t1) ? t0 : -1f;
		}

		static bool Slab(float from, float d, float min, float max, ref float t0, ref float t1)
		{
			if (System.Math.Abs(d) < 1e-7f) return from >= min && from <= max;
			float a = (min - from) / d, b = (max - from) / d;
			t0 = System.Math.Max(t0, System.Math.Min(a, b));
			t1 = System.Math.Min(t1, System.Math.Max(a, b));
			return t0 <= t1;
		}
	}
}
