/*
 * Base behaviour for parts mounted on a mothership: each registers with the MotherShip above it at
 * Start, is knocked out once by a qualifying hit (scoring and lowering the live count), and bursts
 * into a randomly delayed explosion when the level is won. The destroyed flag guards against
 * double scoring and picks the win explosion.
 */
using UnityEngine;
using System.Collections;

public class EnemyObject : MonoBehaviour {

	protected FloatingNumbers floatingNumber;
	public Animator animator;
	protected float fireRate;
	protected float nextFire;

	public int scoreValue = 20;

	public bool destroyed;
	protected float fireDistance;

	protected MotherShip mothership;

	protected bool exploded;

	// Use this for initialization
	protected void Start () {
		floatingNumber = LevelController.instance.floatingNumbers;
		animator = GetComponent<Animator> ();
		mothership = GetComponentInParent<MotherShip> ();
		// Both counts rise together but only the live count falls on destruction, so the pair
		// tracks parts remaining out of the total.
		mothership.shipComponentCount++;
		mothership.shipMaxComponentCount++;
		fireDistance = LevelController.instance.fireDistance;
		animator.Play(0, -1, Random.Range(0f,0.3f));
	}

	protected void Update () {

		if (GameController.instance.paused) {
			animator.speed = 0;
			return;
		} else {
			// Animations run 1% faster per level, e.g. level 20 gives speed 1.2.
			animator.speed = 1.0f + (0.01f * GameController.instance.currentLevel);
		}

		if (!exploded && LevelController.instance.levelWin) {
			int boom = Random.Range (0, 100);
			exploded = true;

			// exploded is set first so this runs once; intact parts always explode, while
			// destroyed ones explode only when boom is 51–99, which is 49 of the 100 values.
			if (!destroyed || boom > 50) {
				StartCoroutine (DelayBoom ());
			}
		}
	}

	protected IEnumerator DelayBoom () {
		float counter = Random.Range (0.0f, 1.0f);
		yield return new WaitForSeconds (counter);

		GameObject newBoom;
		if (destroyed) {
			newBoom = Instantiate (LevelController.instance.explosion5);
		} else {
			newBoom = Instantiate (LevelController.instance.explosion1);
		}
		
		newBoom.transform.position = this.transform.position;
		newBoom.transform.SetParent (this.transform);

		yield return new WaitForSeconds (1.1f);
		Destroy (newBoom);
	}


	protected void OnTriggerEnter2D(Collider2D other) {

		// if hit by laser, explosion or fighter piece, destroy component...
		if (other.tag == "LaserBolt" || other.tag == "PiercingLaserBolt" || other.tag == "explosion3" || other.tag == "FighterPiece") {
			if (!destroyed) {
				if (other.tag == "LaserBolt") {
					Destroy (other.gameObject);
				}
				animator.SetTrigger ("destroy");
				destroyed = true;
				mothership.shipComponentCount--;
				LevelController.instance.levelScore += scoreValue;
				StatsTracker.instance.RecordStat (gameObject.tag);
                
				FloatingNumbers newfloat = Instantiate (floatingNumber);
				newfloat.transform.position = transform.position;
				newfloat.SpawnNumber (scoreValue);
                Instantiate(LevelController.instance.xplosionSfx);
				RandomExplosion ();
			}
		}
	}

	protected void RandomExplosion() {
		// The int overload returns 0–99, so below 7 gives a 7% chance of a delayed secondary
		// explosion.
		float ranNum = Random.Range (0, 100);
		if (ranNum < 7f) {
			StartCoroutine(DelayExplosion());
		}
	}

	IEnumerator DelayExplosion() {
		yield return new WaitForSeconds (0.15f);
		GameObject explode = Instantiate (LevelController.instance.explosion3, transform.position, Quaternion.identity);
		explode.transform.SetParent (transform);

		yield return new WaitForSeconds (1.1f);
		Destroy (explode);
	}
}
