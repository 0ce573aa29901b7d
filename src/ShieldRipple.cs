using UnityEngine;

public class ShieldRipple : MonoBehaviour {
	private Animator animator;
	private Vector2 myPos;
	
	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		// Keep the ripple at its spawn position
		transform.position = myPos;
		
		// If we're finished, delete ourselves
		if(animator.GetCurrentAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("shine_finished")) {
			// Removal only happens once the animator enters shine_finished.
			Destroy(this.gameObject);
		}
	}
	
	// Configures this object
	public void Spawn(Vector2 pos, float newAngle) {
		Rigidbody2D rb = GetComponent<Rigidbody2D>();
		// Update reapplies this every frame, holding the ripple in place.
		myPos = pos;
		rb.MoveRotation(newAngle);
	}
}
