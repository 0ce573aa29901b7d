/*
 * Shield generator part that only lasers destroy; it counts itself into the parent Shield's
 * numShields and takes itself out of that count when knocked out.
 */
using UnityEngine;

public class ShieldGenerator : EnemyObject {

	Shield shield;

	void Start() {
		base.Start ();
		shield = GetComponentInParent<Shield>();
		shield.numShields++;
	}

	protected void OnTriggerEnter2D(Collider2D other) {
		if (destroyed) {
			return;
		}

		// if hit by laser 
		if (other.tag == "LaserBolt" || other.tag == "PiercingLaserBolt") {
			GetComponent<Collider2D>().enabled = false;
			base.OnTriggerEnter2D (other);
			shield.numShields--;

		}
	}
}
