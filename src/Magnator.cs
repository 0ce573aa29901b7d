/*
 * Mothership turret that keeps one charging ring at its position, fires it at a lead point on the
 * player once the ring's animation reports charged and the player is in range, then spawns the
 * next. Lasers are absorbed without effect; only bombs or explosion3 hits destroy it, which also
 * ends its held ring.
 */
using UnityEngine;

public class Magnator : EnemyObject {

	public GameObject mag_ring;
	public MagnatorRing my_ring;
	public Animator ring_anim;
	bool ring_spawned;
	bool ring_charged;

	protected void Start() {
		base.Start ();
	}

	void Update() {

		if (GameController.instance.paused || !LevelController.instance.levelActive || LevelController.instance.allClear) {
			animator.speed = 0;
			return;
		} else {
			animator.speed = 1.0f + (0.01f * GameController.instance.currentLevel);
		}

		// Destroyed magnators play their destroy animation but return here and never reach
		// base.Update, so they skip the win explosion.
		if (destroyed) {
			return;
		}

		base.Update ();

		// Spawn a ring when none is ready
		if (!ring_spawned || !my_ring || !ring_anim) {
			SpawnRing ();
			return;
		}

		// Generate distance from player
		float distanceToPlayer = Vector2.Distance(this.transform.position, LevelController.instance.player.transform.position);
		float fDistance = fireDistance;
		// Shorter range when player is above
		if (LevelController.instance.player.transform.position.y > transform.position.y) {
			// With fireDistance 8, the range drops to 5 when the player is above.
			fDistance = fireDistance * 0.625f;
		}
		AnimatorStateInfo animationState = ring_anim.GetCurrentAnimatorStateInfo(0);
		if (distanceToPlayer <= fDistance && !destroyed && animationState.shortNameHash == Animator.StringToHash ("magnator_ring_charged")) {
			// launch charged ring at player, then spawn a new one
			LaunchRing();
			SpawnRing ();
		}
	}

	void LaunchRing() {
		Vector2 futurePos = LevelController.instance.player.transform.position;
			// Aims ahead along y by distance times a quarter of the player's vertical speed: at
			// distance 4 and speedV 2, futurePos.y rises by 2. Adding 90° makes the ring's -up,
			// its travel direction, point along dir.
			float leadFactor = LevelController.instance.player.GetComponent<Player>().speedV * 0.25f;
			Vector2 ringPos = this.transform.position;
			float futureDistance = Vector2.Distance (futurePos, this.transform.position);
			futurePos.y += futureDistance * leadFactor;
			Vector2 dir = futurePos - ringPos;
			float rot = (Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg) + 90.0f;
		my_ring.Launch (rot);
		// Cleared so the turret no longer holds this ring; the caller spawns the replacement
		// straight away.
		ring_spawned = false;
		my_ring = null;
	}

	void SpawnRing() {
		var new_ring = Instantiate (mag_ring, this.transform.position, Quaternion.identity);
		my_ring = new_ring.GetComponent<MagnatorRing>();
		ring_spawned = true;
		ring_anim = new_ring.GetComponent<Animator> ();
	}

	void OnTriggerEnter2D(Collider2D other) {
		// Check for laser bolt hits
		if (other.tag == "LaserBolt" || other.tag == "PiercingLaserBolt") {
			if (!destroyed) {
				// Piercing bolts are removed here too, so a live magnator blocks every laser.
				Destroy (other.gameObject);

			}
		}

		// Check for bomb hits
		if (other.tag == "LightningBomb" || other.tag == "explosion3") {
			if (!destroyed) {
				animator.SetTrigger ("destroy");
				destroyed = true;
				mothership.shipComponentCount--;
				LevelController.instance.levelScore += scoreValue;
				StatsTracker.instance.RecordStat (gameObject.tag);
                
				FloatingNumbers newfloat = Instantiate (floatingNumber);
				newfloat.transform.position = transform.position;
				newfloat.SpawnNumber (scoreValue);
                Instantiate(LevelController.instance.xplosionSfx);
				my_ring.EndRing ();
				RandomExplosion ();
			}
		}


	}


}
