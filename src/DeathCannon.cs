/*
 * Drives a death cannon's animator. After OpenCannon is called and panCompleted is set from
 * outside, it charges a shot from the open state whenever the player is near. While its power
 * count is zero or less, it plays the no-power animation and stops firing.
 */
using UnityEngine;
using System.Collections;

public class DeathCannon : MonoBehaviour {

    public int cannonTurretCount;
    public int cannonPowerCount;
    bool cannonActivated;
    public bool panCompleted;
    Animator animator;
    bool charging;

    float fireDistance;


    // Use this for initialization
    void Start () 
	{
        
        animator = GetComponent<Animator>();
        fireDistance = LevelController.instance.fireDistance * 3;
    }
    
	
	// Update is called once per frame
	void Update () 
	{
        if (GameController.instance.paused)
        {
            animator.speed = 0;
            return;
        }
        // Animation runs one percent faster per level, so level 30 plays at 1.3 speed.
        animator.speed = 1 + (GameController.instance.currentLevel * .01f);


        if(cannonPowerCount <= 0)
        {
            cannonActivated = false;
            animator.SetTrigger("no_power");
        }

        if (cannonActivated && cannonPowerCount > 0)
        {
            if (animator.GetCurrentAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("deathcannon_open") && panCompleted)
            {
                Fire();

            }
        
        }
	}


    public void OpenCannon()
    {
        animator.SetTrigger("open");
        cannonActivated = true;

    }

    IEnumerator WaitOpen()
    {

        yield return new WaitForSeconds(7f);
        animator.SetTrigger("open");
        Debug.Log("open");
        yield return new WaitForSeconds(7.75f);

        panCompleted = true;
        
    }

    void Fire()
    {
        // Here layer 1 is checked, while Update checks layer 0. Reaching the fire state on layer 1
        // clears charging so that a new charge can start.
        AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(1);
        if (state.shortNameHash == Animator.StringToHash("deathcannon_fire"))
        {
            charging = false;
        }
        
        if (charging == false)
        {
            float distToPlayer = Vector2.Distance(transform.position, LevelController.instance.player.transform.position);
            float thisFireDistance = fireDistance;
            // fireDistance is three times the level value and is halved when the player is above
            // the cannon; a level value of 10 gives 30 below and 15 above.
            if (LevelController.instance.player.transform.position.y > transform.position.y)
            {

               thisFireDistance = fireDistance * .5f;
            }

            
            if (distToPlayer <= thisFireDistance && cannonPowerCount > 0 && LevelController.instance.player.shipActive)
            {
                // A charge only starts from the idle state on layer 1, so a cannon that is partway
                // through an animation does not trigger again.
                if (state.shortNameHash == Animator.StringToHash("idle"))
                {
                    charging = true;
                    animator.SetTrigger("charge");
                   
                    
                    
                }
                
                
            }
            
        }
    }
}
