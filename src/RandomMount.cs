using UnityEngine;

public class RandomMount : MonoBehaviour {

	public int[] mountChances;
	public GameObject[] turrets;

	void Awake() {
		GetComponent<SpriteRenderer> ().enabled = false;
		// call it between 0 and 100
		int number = Mathf.RoundToInt(Random.Range (0f, 100f));
		int num = 0;
		// from each index of the array, count it up and if number is less than or equal to it's value
		// pair it with it's corresponding turret at the same index, and then break out
		for (int i = 0; i <= 2; i ++) {
			num += mountChances[i];
			// If the first three chances add up to less than the roll, no turret is turned on.
			if (number <= num) {
				turrets[i].SetActive(true);
				break;
			}
		}
	}

}
