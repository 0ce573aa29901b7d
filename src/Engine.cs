/*
 * Engine part that only an energy bomb destroys; at Start it is moved from the mothership's
 * component count to its engine count, and its audio is switched off when it is destroyed.
 */
using UnityEngine;

public class Engine : EnemyBombableObject {

	AudioSource myAudio;

	void Start() {
		base.Start ();
		mothership.shipComponentCount--;
		mothership.shipEngineCount++;
		myAudio = GetComponent<AudioSource>();
	}

	protected void OnTriggerEnter2D(Collider2D other) {
		
		// if hit by energy bomb, destroy engine...
		if (other.tag == "LightningBomb" && !destroyed) {
			animator.SetTrigger ("destroy");
			myAudio.enabled = false;
			destroyed = true;
			mothership.shipEngineCount--;
			LevelController.instance.levelScore += scoreValue;
			StatsTracker.instance.RecordStat (gameObject.tag);
			
			FloatingNumbers newfloat = Instantiate (floatingNumber);
			newfloat.transform.position = transform.position;
			newfloat.SpawnNumber (scoreValue);
		}
	}
}
