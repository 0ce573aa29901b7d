using UnityEngine;
using System.Collections;

public class EnemyFighter : MonoBehaviour {

	public GameObject cannonShot;
	public GameObject muzzle;
	FloatingNumbers floatingNumber;
	public int scoreValue;
	Rigidbody2D rb2d;
	float initialRotation;
	float angleTracker;
	bool angleIncreasing;
	float speed;
	SpriteRenderer spriteRenderer;
	Animator animator;

	float fireRate;
	float nextFire;
	float deathTimer;

	bool moving;

	/// <summary>
	/// Speed and fire rate both grow by 1% per level, so level 10 gives 1.1 times the base values.
	/// </summary>
	void Start() {
		rb2d = GetComponent<Rigidbody2D>();
		spriteRenderer = GetComponent<SpriteRenderer> ();
		animator = GetComponent<Animator> ();
		floatingNumber = LevelController.instance.floatingNumbers;
		angleTracker = 0.0f;
		angleIncreasing = true;
		// init move vars
		speed = LevelController.instance.enemyFighterSpeed  * (1.0f + (0.01f * GameController.instance.currentLevel));
		fireRate = LevelController.instance.enemyFighterFireRate / (1.0f + (0.01f * GameController.instance.currentLevel));

		// Fighters are removed on a fixed lifetime even if they are never shot.
		deathTimer = Time.time + LevelController.instance.enemyFighterLifetime;

		StartCoroutine (DelayLayerChange());
	}

	void Update ()
	{
		if (GameController.instance.paused) {
			// While paused the fighter holds still, and pause time does not count towards its
			// lifetime.
			rb2d.velocity = Vector2.zero;
			deathTimer += Time.deltaTime;
			return;
		}

		AnimatorStateInfo animationState = animator.GetCurrentAnimatorStateInfo(0);
		// While the launch animation plays, the fighter keeps facing the player, and that heading
		// becomes the centre of its weave.
		if (!moving) {
			// Check if anim is finished
			if (animationState.shortNameHash == Animator.StringToHash ("launch_completed")) {
				moving = true;
			}

			// ROTATE TOWARDS PLAYER
			Vector2 dir = LevelController.instance.player.transform.position - transform.position;
			float initRot = (Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg) + 90.0f;
			rb2d.MoveRotation (initRot);
			initialRotation = initRot;
		}

		if (moving) {
			// when animation is finished, remove from play
			// or when lifetime is over or level has ended, remove from play
			if (animationState.shortNameHash == Animator.StringToHash ("explosion_completed") || 
			    Time.time >= deathTimer ||
			    LevelController.instance.allClear ||
			    !LevelController.instance.levelActive) {
				Destroy (gameObject);
			}
			// The collider goes off when the fighter explodes; it then stops where it was hit and
			// no longer fires.
			if (!GetComponent<EdgeCollider2D>().enabled) {
				rb2d.velocity = Vector2.zero;
				return;
			}
			// Back & forth motion, while in air
			TurnFighter ();

			// Constant forward motion, while in air
			GetComponent<Rigidbody2D>().velocity = -transform.up * speed;

			Fire ();
		}
	}

	/// <summary>
	/// Weaves back and forth by sweeping angleTracker between -0.6 and 0.6 at one unit per second.
	/// Atan of 0.6 is about 31 degrees either side of the initial heading.
	/// </summary>
	void TurnFighter() {
		if (angleIncreasing) {
			angleTracker += Time.deltaTime;
		} else {
			angleTracker -= Time.deltaTime;
		}

		if (angleTracker > 0.6f) {
			angleTracker = 0.6f;
			angleIncreasing = false;
		}
		
		if (angleTracker < -0.6f) {
			angleTracker = -0.6f;
			angleIncreasing = true;
		}

		float rot = Mathf.Atan (angleTracker) * Mathf.Rad2Deg + initialRotation;
		rb2d.MoveRotation (rot);
	}

	/// <summary>
	/// Keeps the launch sprite on its spawn layer for half a second, then moves it to the fighter
	/// layer.
	/// </summary>
	IEnumerator DelayLayerChange() {
		yield return new WaitForSeconds (0.5f);
		spriteRenderer.sortingLayerName = "EnemyFighters";
	}

	void Fire() {
		if (Time.time < nextFire || LevelController.instance.allClear) {
			return;
		}
		
		// fireRate is the delay between shots, divided by the level scaling.
		nextFire = Time.time + fireRate;

		GameObject bolt = Instantiate (cannonShot, muzzle.transform.position, Quaternion.identity);
		bolt.transform.rotation = transform.rotation;
	}

	void OnTriggerEnter2D(Collider2D other) {

		// if hit by shield or blockade, explode without scoring
		if (other.tag == "RearShield" || other.tag == "Blockade") {
			animator.SetTrigger ("explode");
			GetComponent<EdgeCollider2D>().enabled = false;
		}

		// if hit by laser, explode...
		if (other.tag == "LaserBolt" || other.tag == "PiercingLaserBolt") {
			animator.SetTrigger ("explode");
			// The collider goes off so the exploding fighter scores only once.
			GetComponent<EdgeCollider2D>().enabled = false;
			if (other.tag == "LaserBolt") {
				Destroy (other.gameObject);
			}
			LevelController.instance.levelScore += scoreValue;
			StatsTracker.instance.RecordStat (gameObject.tag);
            
			FloatingNumbers newfloat = Instantiate (floatingNumber);
			newfloat.transform.position = transform.position;
			newfloat.SpawnNumber (scoreValue);

		}
	}
}
