/*
 * Starts this object's animation at a random point in the first 0.3 of the clip, at a random speed
 * between minSpeed and maxSpeed, so copies do not move in step.
 */
using UnityEngine;

public class Spectator : MonoBehaviour {
	
	private Animator animator;

	public float maxSpeed = 1.0f;
	public float minSpeed = 0.7f;

	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
		animator.Play (0, -1, UnityEngine.Random.Range (0.0f, 0.3f));
		animator.speed = UnityEngine.Random.Range (minSpeed, maxSpeed);
	
	}
}
