/*
 * Mothership part that only energy bombs and fighter pieces can knock out; the first such hit
 * plays its destroy animation, lowers the parent's live component count, adds score and shows the
 * number.
 */
using UnityEngine;

public class EnemyBombableObject : EnemyObject {

	protected void OnTriggerEnter2D(Collider2D other) {

		// if hit by energy bomb or fighter piece, destroy component...
		if ((other.tag == "LightningBomb" || other.tag == "FighterPiece") && !destroyed) {
			animator.SetTrigger ("destroy");
			destroyed = true;
			mothership.shipComponentCount--;
			LevelController.instance.levelScore += scoreValue;
			StatsTracker.instance.RecordStat (gameObject.tag);
            
			FloatingNumbers newfloat = Instantiate (floatingNumber);
			newfloat.transform.position = transform.position;
			newfloat.SpawnNumber (scoreValue);
            Instantiate(LevelController.instance.xplosionSfx2);
		}
	}
}
