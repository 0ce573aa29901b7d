/*
 * Lets other code fire the movein and moveout triggers on this object's Animator.
 */
using UnityEngine;

public class SectorButtonAnimating : MonoBehaviour {

	private Animator animator;

	void Awake(){
		animator = GetComponent<Animator> ();
	}

	public void MoveIn(){
		animator.SetTrigger ("movein");
	}

	public void MoveOut(){
		animator.SetTrigger ("moveout");
	}
}
