/*
 * Exhaust port that counts itself into the enclosing EngineWithShield, then takes itself out of
 * that count when an energy bomb destroys it, before the usual scoring runs.
 */
using UnityEngine;

public class EngineExhaustPort : EnemyBombableObject {

	EngineWithShield parentEngine;

	void Start() {
		parentEngine = GetComponentInParent<EngineWithShield> ();
		parentEngine.exhaustPorts++;
		base.Start ();
	}

	void OnTriggerEnter2D(Collider2D other) {

		// if hit by energy bomb, destroy exhaust port...
		if (other.tag == "LightningBomb" && !destroyed) {
			parentEngine.exhaustPorts--;
			base.OnTriggerEnter2D (other);

		}
	}
}
