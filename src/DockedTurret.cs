/*
 * A turret on a larger ship that opens when the player is in range, fires one shot from its muzzle
 * while in the open state, and then closes. A lightning bomb destroys it, which lowers the
 * mothership's component count, adds score and spawns a floating score number.
 */
using UnityEngine;

public class DockedTurret : SingleTurret {

	// Use this for initialization
	new protected void Start () {


        base.Start();

        animator.speed = 1 + (GameController.instance.currentLevel * .01f);


    }

	// Update is called once per frame
	void Update () 
	{

        // Pause, level end or level clear freeze the animator and skip opening and firing.
        if (GameController.instance.paused || !LevelController.instance.levelActive || LevelController.instance.allClear)
        {
            animator.speed = 0;
            return;
        }
        animator.speed = 1 + (GameController.instance.currentLevel * .01f);
        float distToPlayer = Vector2.Distance(transform.position, LevelController.instance.player.transform.position);
        AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
		if (distToPlayer <= fireDistance && !destroyed && state.shortNameHash == Animator.StringToHash("closed"))
		{
			animator.SetTrigger("open");
			
			}
		if(state.shortNameHash == Animator.StringToHash("open"))
		{
			animator.SetTrigger("close");
			// Each frame in the open state moves nextFire three seconds earlier before Fire checks
			// it against the current time.
			nextFire -= 3;
			Fire();
			
			}
	
	}

	 void OnTriggerEnter2D (Collider2D other)
     {
       if(other.tag == "LightningBomb")
		{
			if(!destroyed)
			{
			BlowUp();
			}

         
		 }
       
		
     }

    new protected void BlowUp()
    {
        animator.SetTrigger("destroy");
		destroyed = true;
        mothership.shipComponentCount--;
        LevelController.instance.levelScore += scoreValue;
        StatsTracker.instance.RecordStat(gameObject.tag);
        FloatingNumbers flNumber = Instantiate(floatingNumber);
        flNumber.transform.position = transform.position;
        flNumber.SpawnNumber(scoreValue);


    }



	void Fire()
	{
        if (Time.time < nextFire)
        {
            return;
        }

        nextFire = Time.time + fireRate;


        // The shot copies the turret's rotation, and CannonShot moves along its negative up axis,
        // so its path follows the turret's orientation.
        GameObject newShot1 = Instantiate(cannonShot, cannonMuzzle.transform.position, Quaternion.identity);
        newShot1.transform.rotation = transform.rotation;
		
	}
}
