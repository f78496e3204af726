// Stand-in for Prime31's CharacterController2D: moves its object by a given amount, along x and
// then y, stopping at the first solid box on a platformMask layer, and reports landing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class CharacterController2D : MonoBehaviour
	{
		public event Action<RaycastHit2D> onControllerCollidedEvent;
		public event Action<Collider2D> onTriggerEnterEvent;
		public event Action<Collider2D> onTriggerExitEvent;
		public LayerMask platformMask;
		public bool ignoreOneWayPlatformsThisFrame;
		public Vector3 velocity;
		public bool isGrounded { get; private set; }

		public void move(Vector3 deltaMovement)
		{
			BoxCollider2D own = GetComponent<BoxCollider2D>();
			List<BoxCollider2D> solid = Engine.Colliders().FindAll(box => box != own && !box.isTrigger && (platformMask & (1 << box.gameObject.layer)) != 0);
			isGrounded = false;
			foreach (BoxCollider2D box in solid)
				deltaMovement.x = Sweep(deltaMovement.x, own.Min.x, own.Max.x, box.Min.x, box.Max.x, own.Min.y, own.Max.y, box.Min.y, box.Max.y, box, -1f, 0f);
			foreach (BoxCollider2D box in solid)
			{
				float dy = Sweep(deltaMovement.y, own.Min.y, own.Max.y, box.Min.y, box.Max.y, own.Min.x + deltaMovement.x, own.Max.x + deltaMovement.x, box.Min.x, box.Max.x, box, 0f, -1f);
				if (dy != deltaMovement.y && deltaMovement.y < 0f) isGrounded = true;
				deltaMovement.y = dy;
			}
			transform.localPosition = transform.localPosition + new Vector3(deltaMovement.x, deltaMovement.y);
			velocity = Time.deltaTime > 0f ? new Vector3(deltaMovement.x, deltaMovement.y) * (1f / Time.deltaTime) : Vector3.zero;
			ignoreOneWayPlatformsThisFrame = false;
		}

		/// <summary>How far a move along one axis may go before it meets the box; side sets the hit normal's axis.</summary>
		float Sweep(float delta, float min, float max, float boxMin, float boxMax, float acrossMin, float acrossMax, float boxAcrossMin, float boxAcrossMax, BoxCollider2D box, float sideX, float sideY)
		{
			const float skin = 0.001f;
			if (acrossMin >= boxAcrossMax - skin || acrossMax <= boxAcrossMin + skin) return delta;
			float allowed = delta;
			if (delta > 0f && boxMin >= max - skin) allowed = Math.Max(0f, Math.Min(delta, boxMin - max));
			else if (delta < 0f && boxMax <= min + skin) allowed = Math.Min(0f, Math.Max(delta, boxMax - min));
			if (allowed != delta && onControllerCollidedEvent != null)
			{
				float sign = delta > 0f ? 1f : -1f;
				onControllerCollidedEvent(new RaycastHit2D { collider = box, normal = new Vector2(sideX * sign, sideY * sign) });
			}
			return allowed;
		}

		void OnTriggerEnter2D(Collider2D col)
		{
			if (onTriggerEnterEvent != null) onTriggerEnterEvent(col);
		}

		void OnTriggerExit2D(Collider2D col)
		{
			if (onTriggerExitEvent != null) onTriggerExitEvent(col);
		}
	}
}
