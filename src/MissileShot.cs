/*
 * Weaving missile: while alive it alternates torque every second to swing from side to side. When
 * its life ends or the level is cleared, it hides, stops and plays an explosion for 0.6 seconds
 * before removing itself.
 */
using UnityEngine;
using System.Collections;

public class MissileShot : CannonShot {

	public GameObject explosion;
	float forceTimer;
	bool forceDir;
	bool exploded;
	Rigidbody2D rb2d;

	void Start() {
		startTime = Time.time;
		speed = LevelController.instance.missileShotSpeed * (1.0f + (0.01f * GameController.instance.currentLevel));
		shotLife = LevelController.instance.missileShotLife;
		// forceDir starts false, so -7 torque runs for 0.5 s; after that each direction lasts 1 s,
		// swinging either side of the launch heading.
		forceTimer = Time.time + 0.5f; // first movement happens quicker
		rb2d = GetComponent<Rigidbody2D>();
	}

	void Update() {
		if (!LevelController.instance.levelActive && !exploded) {
			Destroy (gameObject);
		}
		if (GameController.instance.paused || exploded) {
			startTime += Time.deltaTime; // keeps delta at 0 (no death) while paused
			return;
		}

		// stop existing when time is up, or level is over
		if (Time.time >= startTime + shotLife || LevelController.instance.allClear || !LevelController.instance.levelActive) {
			// Set before starting the coroutine so Explode runs only once.
			exploded = true;
			StartCoroutine (Explode ());
		}

		Mover ();
	}

	void Mover() {
		if (Time.time >=  forceTimer) {
			forceTimer = Time.time + 1.0f;
			forceDir = !forceDir;
		}
		if (forceDir) {
			rb2d.AddTorque(7);
		} else {
			rb2d.AddTorque(-7);
		}
	}

	IEnumerator Explode() {
		GetComponent<SpriteRenderer>().enabled = false;
		GetComponent<BoxCollider2D>().enabled = false;
		rb2d.freezeRotation = true;
		rb2d.drag = 3000f;
		GameObject explode = Instantiate (explosion, transform.position, Quaternion.identity);
		explode.transform.SetParent (gameObject.transform);

		yield return new WaitForSeconds (0.6f);
		Destroy (explode);
		Destroy (gameObject);
	}
}
