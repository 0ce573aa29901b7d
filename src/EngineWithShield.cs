using UnityEngine;

public class EngineWithShield : Engine {

		public int exhaustPorts;
		public GameObject shield;
		
		void Update() {
			// The shield turns off on the first frame after the last exhaust port is destroyed.
			if (exhaustPorts == 0) {
				shield.SetActive (false);
			}
		}

	void OnTriggerEnter2D(Collider2D other) {
		
		// if hit by energy bomb, destroy engine once its shield is down...
		if (other.tag == "LightningBomb" && !destroyed) {
			// While any exhaust port remains, bombs only make the shield shimmer.
			if (exhaustPorts == 0) {
				base.OnTriggerEnter2D (other);
			} else {
				shield.GetComponent<Animator>().SetTrigger ("shimmer");
			}
			Debug.Log ("shimmer");

		}
	}
}
