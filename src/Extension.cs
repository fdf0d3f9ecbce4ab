/*
 * Applies a radial push and spin to each 2D rigidbody attached to a collider overlapping the
 * circle, skipping the bomb's own body. A body with several overlapping colliders is pushed once
 * per collider.
 */
using UnityEngine;

public static class Extension  {

	public static void CastAddExplosionForce(this Rigidbody2D bomb, float explosionForce, float torque, Vector2 explosionPosition, float explosionRadius, ForceMode2D mode = ForceMode2D.Force){
		Collider2D[] cols =  Physics2D.OverlapCircleAll(explosionPosition, explosionRadius);
		for (int i = 0; i < cols.Length; ++i) {
			Rigidbody2D rb = cols[i].attachedRigidbody;
			if (rb != null && rb != bomb) {
				Vector2 direction = rb.position - explosionPosition;

				float distance = direction.magnitude;
				direction /= distance;	

				// Force scales with radius over distance. With radius 2, a body 0.5 away gets 4
				// times explosionForce, and one 2 away gets 1 times.
				float vertX = explosionRadius / distance;
				rb.AddForce ( vertX * explosionForce * direction , mode);
				// Bodies to the right of the blast get negative torque (clockwise), and bodies to
				// the left get positive torque.
				torque = Mathf.Abs (torque);
				if (direction.x > 0) {
					torque = -torque;
				}

				rb.AddTorque (vertX * torque);
			}
		}
	}
}
