/*
 * Mine that keeps turning toward a lead point ahead of the player. Once the player comes within
 * 75% of the level's fire distance, it is pulled toward them for good and blinks when within one
 * unit. It removes itself when its explosion animation ends or, if activated, when the level
 * stops.
 */
using UnityEngine;

public class MonkeyMine : MonoBehaviour {

	protected float fireDistance;
	public bool destroyed;
	Rigidbody2D rb2d;
	public bool active; // sets to active when player comes within distance
	Vector2 mineAngle;
	Animator animator;

	void Start() {
		rb2d = GetComponent<Rigidbody2D>();
		fireDistance = LevelController.instance.fireDistance * 0.75f;
		animator = GetComponent<Animator> ();
	}

	void Update() {

		AnimatorStateInfo animationState = animator.GetCurrentAnimatorStateInfo(0);
		// Checked before the pause test, so removal happens even while paused.
		if (animationState.IsName ("explosion_finished") || (active && !LevelController.instance.levelActive)) {
			Destroy (this.gameObject);
		}

		if (GameController.instance.paused || !LevelController.instance.levelActive || LevelController.instance.allClear) {
			animator.speed = 0;
			return;
		} else {
			animator.speed = 1.0f + (0.01f * GameController.instance.currentLevel);
		}

		// If player is in range of mine, change mode
		float distanceToPlayer = Vector2.Distance(this.transform.position, LevelController.instance.player.transform.position);
		if (distanceToPlayer <= fireDistance && !destroyed) {
			// Never reset, so an activated mine keeps chasing even if the player moves back out of
			// range.
			active = true;
		}

		if (distanceToPlayer <= 1) {
			animator.SetTrigger ("blink");
		}
	}

	void FixedUpdate () {
		if (GameController.instance.paused) {
			// The body sleeps while paused and wakes afterwards.
			rb2d.Sleep ();
			return;
		} else if (rb2d.IsSleeping ()) {
			rb2d.WakeUp ();
		}

		// Rotate
		if (!destroyed) {
			Vector2 futurePos = LevelController.instance.player.transform.position;
			float leadFactor = LevelController.instance.player.GetComponent<Player>().speedV * 0.25f;
			Vector2 minePos = this.transform.position;
			float futureDistance = Vector2.Distance (futurePos, this.transform.position);
			futurePos.y += futureDistance * leadFactor;
			mineAngle = futurePos - minePos;
			float mineRot = (Mathf.Atan2 (mineAngle.y, mineAngle.x) * Mathf.Rad2Deg) + 90.0f;
			rb2d.MoveRotation (mineRot);
		}

		// Move towards target
		if (active) {
			float distanceToPlayer = Vector2.Distance(LevelController.instance.player.transform.position, transform.position);
			// Far off, the force scales with the offset, e.g. 6 units gives 15; within 2 units it
			// is a fixed 8, stronger than the 5 the proportional rule would give at the boundary.
			if (distanceToPlayer > 2.0f) {
				rb2d.AddForce((LevelController.instance.player.transform.position - transform.position) * 2.5f);
			} else {
				rb2d.AddForce((LevelController.instance.player.transform.position - transform.position).normalized * 8.0f);
			}

		}

	}
}
