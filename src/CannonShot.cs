/*
 * Enemy cannon projectile that moves along its negative up axis at a level-scaled speed and fades
 * in its last half second. It is destroyed when its life ends, when the level ends, or when it
 * touches a rear shield or blockade.
 */
using UnityEngine;

public class CannonShot : MonoBehaviour {


	protected float startTime;
	
	protected float speed;

    protected float shotLife;

    Animator animator;
	
	
	
	protected void Awake () 
	{
        // A shot spawned after the level is cleared, or while it is inactive, is destroyed at once
        // without playing its sound.
        if (LevelController.instance.allClear || !LevelController.instance.levelActive)
        {
            Destroy(gameObject);
        }
        else
        {
            GetComponent<AudioSource>().Play();
        } 

        animator = GetComponent<Animator>();
	}

    protected void Start () 
	{
        startTime = Time.time;
        // Speed rises one percent per level, so level 20 gives 1.2 times the base speed.
        speed = LevelController.instance.cannonShotSpeed * (1 + (.01f * GameController.instance.currentLevel));
        shotLife = LevelController.instance.cannonShotLife;
	
	}
	
	// Update is called once per frame
	protected void Update ()
	{
        if (GameController.instance.paused)
        {
            // Moving the start time forward by each paused frame keeps paused time from counting
            // against the shot's life.
            startTime += Time.deltaTime;
            return;
        }

        if (Time.time >= startTime + shotLife - .5f)
        {
            animator.SetTrigger("fade");
        }
		
        if (Time.time >= startTime + shotLife || LevelController.instance.allClear || !LevelController.instance.levelActive)
		{
			Destroy(gameObject);
		}
	}
	
	protected void FixedUpdate()
	{

        if (GameController.instance.paused)
        {
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            return;
        }
        
		GetComponent<Rigidbody2D>().velocity = -transform.up * speed;
        
	}
	
	protected void OnTriggerEnter2D (Collider2D other)
	{
        if(other.tag == "RearShield" || other.tag == "Blockade")
        {
            Destroy(gameObject);
        }
	}

    public void Angle(int angle)
    {
        GetComponent<Rigidbody2D>().MoveRotation(angle);

    }
}
