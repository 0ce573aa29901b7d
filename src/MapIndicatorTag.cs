/*
 * Fires the same trigger on both the text and info animators, "extend" to open the tag and "idle"
 * to close it.
 */
using UnityEngine;

public class MapIndicatorTag : MonoBehaviour {

	public Animator textLine;
	public Animator infoLine;

	public void Extend() {
		infoLine.SetTrigger("extend");
		textLine.SetTrigger("extend");
	}

	public void Idle() {
		infoLine.SetTrigger("idle");
		textLine.SetTrigger("idle");
	}
}
