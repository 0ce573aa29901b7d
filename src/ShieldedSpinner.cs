/*
 * Bombable spinner whose shield takes the first energy bomb by playing shielddown instead of being
 * destroyed. Once the animator reaches circle_spinner, hp drops to 0 and bombs go to the base
 * handler. Other hits go to the base handler at all times.
 */
using UnityEngine;

public class ShieldedSpinner : EnemyBombableObject {
	
	int hp;

	void Start() {
		hp = 1;
		base.Start ();
	}

	void Update() {
		base.Update ();
		if ((animator.GetCurrentAnimatorStateInfo (0).shortNameHash == Animator.StringToHash ("circle_spinner")) && hp == 1) {
			hp = 0;
		}
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		if (hp == 1 && !destroyed) {

			if (other.tag == "LightningBomb") {
				animator.SetTrigger ("shielddown");
				Debug.Log ("shield down trigger");
			} else {
				base.OnTriggerEnter2D (other);
			}
		} else {
			base.OnTriggerEnter2D (other);
		}
	}
}
