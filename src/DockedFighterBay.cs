/*
 * Docked turret variant that launches a fighter instead of firing. When the player is within a
 * range 10 percent beyond the inherited one and the bay is closed, it spawns a fighter and opens,
 * and a coroutine closes it a second later. A lightning bomb blows it up, and a fighter launched
 * less than half a second earlier is removed with it.
 */
using UnityEngine;
using System.Collections;

public class DockedFighterBay : DockedTurret {

	

    public GameObject fighter;

    bool closing;

    public GameObject newFighter;

    public float launchTimer;

	// Use this for initialization
	new void Start () {

        base.Start();

        fireDistance *= 1.1f;
	
	}

    void FixedUpdate()
    {
    }

	// Update is called once per frame
	new void Update () 
	{

        if (GameController.instance.paused || LevelController.instance.allClear || !LevelController.instance.levelActive)
        {
            animator.speed = 0;
            return;
        }
        animator.speed = 1 + (GameController.instance.currentLevel * .01f);

        launchTimer += Time.deltaTime;

        float distToPlayer = Vector2.Distance(transform.position, LevelController.instance.player.transform.position);
        AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
        // Launches only from the closed state, not while a close is pending or the opening transition
        // still reports the closed state.
        if (distToPlayer <= fireDistance && !destroyed && !closing && state.shortNameHash == Animator.StringToHash("closed") && !animator.IsInTransition(0))
        {
            Launch();
            animator.SetTrigger("open");

        }
        

        if (state.shortNameHash == Animator.StringToHash("open") && !closing)
        {
            // Setting closing before the coroutine starts keeps later frames in the open state
            // from starting a second one. The flag clears one second after the close trigger.
            closing = true;
            StartCoroutine(DelayClose());
        }


    }

    IEnumerator DelayClose()
    {
        yield return new WaitForSeconds(1);
        animator.SetTrigger("close");
        yield return new WaitForSeconds(1);
        closing = false;
    }
    


    void Launch()
    {
        
       
        newFighter = Instantiate(fighter, transform.position, Quaternion.identity);
        // Reset here so that BlowUp can tell whether this fighter has only just left the bay.
        launchTimer = 0;
    }

    new void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "LightningBomb")
        {
            if (!destroyed)
            {
                BlowUp();
            }


        }


    }

    new void BlowUp()
    {

        if(newFighter != null)
        {
            if(launchTimer < .5f)
            {
                Destroy(newFighter);
            }
        }

        base.BlowUp();


    }
}
