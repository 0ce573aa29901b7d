/*
 * Ring fired by a Magnator: after Launch it homes on a lead point ahead of the player, and on
 * touching the player it attaches, follows them and raises their magnator counter until its effect
 * time runs out. Every removal in this class goes through EndRing, which undoes that counter
 * before destroying the ring.
 */
using UnityEngine;

public class MagnatorRing : MonoBehaviour {

	public float startTime;
	float ringSpeed;
	float ringMoveLife;
	float ringEffectLife;
	Rigidbody2D rb2d;

	public bool launched; // aka "thrust" mode, actively tries to hit player
	public bool effect; // aka "travel" mode, attached to player and slows him

	void Awake() {
		rb2d = GetComponent<Rigidbody2D> ();
		ringSpeed = LevelController.instance.magnatorRingSpeed  * (1.0f + (0.01f * GameController.instance.currentLevel));
		ringMoveLife = LevelController.instance.magnatorRingLife;
		ringEffectLife = LevelController.instance.magnatorRingEffectLife;
	}

	void Update() {
		if (GameController.instance.paused) {
			// As for the shots, pause time is added to startTime so it does not age the ring.
			startTime += Time.deltaTime;
		}
		if (effect) {
			transform.position = LevelController.instance.player.transform.position;
		}
		// Level clear ends only rings in flight, so attached rings keep slowing the player until
		// their own time is up; an inactive level ends every ring.
		if (LevelController.instance.allClear && launched) {
			EndRing ();
		}
		if (!LevelController.instance.levelActive) {
			EndRing ();
		}
		if (launched && Time.time >= startTime + ringMoveLife) {
			EndRing ();
		}
		if (effect && Time.time >= startTime + ringEffectLife) {
			EndRing ();
		}
	}

	void FixedUpdate() {
		if (GameController.instance.paused) {
			rb2d.velocity = Vector2.zero;
			return;
		}

		if (launched && !effect) {
			Vector2 futurePos = LevelController.instance.player.transform.position;
			float leadFactor = LevelController.instance.player.GetComponent<Player>().speedV * 0.25f;
			Vector2 ringPos = this.transform.position;
			float futureDistance = Vector2.Distance (futurePos, this.transform.position);
			futurePos.y += futureDistance * leadFactor;
			Vector2 dir = futurePos - ringPos;

			// Forward speed plus 0.45 of the offset to the lead point, so the steering pull grows
			// with distance: 10 units away adds 4.5.
			rb2d.velocity = -transform.up * ringSpeed;
			rb2d.velocity += dir * 0.45f;
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		// Check for player hits
		if (other.tag == "Player" && !effect) {
			effect = true;
			// Restarting the clock makes ringEffectLife count from the moment of contact.
			startTime = Time.time;
			transform.position = LevelController.instance.player.transform.position;
			LevelController.instance.player.magnator++;
		}
	}

	public void Launch (float angle) {
		rb2d.MoveRotation (angle);
		launched = true;
		startTime = Time.time;
	}

	public void EndRing() {
		if (effect) {
			LevelController.instance.player.magnator--;
			effect = false;
		}
		Destroy (gameObject);
	}
}
