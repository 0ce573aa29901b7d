/*
 * Each frame, activates every child level button whose level is at or below the highest level
 * reached, shifted down by 40 in new game plus.
 */
using UnityEngine;

public class MapButtonReopener : MonoBehaviour {

	public LevelSelectButtons[] buttons;

	void Awake(){
		buttons = this.GetComponentsInChildren<LevelSelectButtons>();
	}

	void Update(){
		ReOpen ();
	}

	public void ReOpen(){
    int levelReference = GameController.instance.highestLevel;
    if (GameController.instance.newGamePlus)
    {
      levelReference -= 40;
    }


    foreach (LevelSelectButtons b in buttons) {

			// Buttons are only ever switched on here, never off.
			if (b.buttonLevel <= levelReference ) {

				b.gameObject.SetActive(true);

			}

		}
	}

}
