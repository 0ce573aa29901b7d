/*
 * Destroys its game object killDelay seconds after it starts, two seconds by default.
 */
using UnityEngine;
using System.Collections;

public class DelayDestroy : MonoBehaviour {

	public float killDelay = 2f;

	// Use this for initialization
	void Start () 
	{
		StartCoroutine(KillMe());
	}
	
	IEnumerator KillMe()
	{
		yield return new WaitForSeconds(killDelay);
		Destroy(gameObject);
	}
}
