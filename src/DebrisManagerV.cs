/*
 * Moves a debris layer by setting its animator speed, and registers with its parent DebrisManagerH
 * on start.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebrisManagerV : MonoBehaviour {

    public List<DebrisField> fields;

    public float speed;

    Animator animator;

    // Use this for initialization
    void Start ()
    {
        animator = GetComponent<Animator>();
        GetComponentInParent<DebrisManagerH>().RegisterField(this);
        animator.speed = speed;


    }

    // Update is called once per frame
    void Update () 
	{
	

	}

    public void RegisterField(DebrisField newField)
    {

    }

    public void SpeedV(float speedV)
    {
        // The incoming value scales this layer's own speed; 0.5 on a layer with speed 2 plays at
        // 1.
        animator.speed = speedV * speed;

    }
}
