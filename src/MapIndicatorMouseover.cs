/*
 * Extends the linked map tag while the mouse is over this object's collider and returns it to idle
 * on exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapIndicatorMouseover : MonoBehaviour {

	public MapIndicatorTag mapTag;

	void OnMouseOver() {
		mapTag.Extend();
		Debug.Log("mouseover");
	}
	
	void OnMouseExit() {
		mapTag.Idle();
	}
}
