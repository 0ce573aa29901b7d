/*
 * Flies a lightning bomb along its facing until its lifetime runs out. It then stops, swaps the
 * launch sound for the explosion sound, plays an explosion animation and retags itself
 * LightningBomb. It is destroyed when the animator reaches explosion_finished, or on hitting a
 * Shield or Blockade. From level 13 the upgrade13type choice either lengthens its lifetime by a
 * quarter or picks a bigger explosion. Pause freezes its velocity and shifts its start time.
 */
using UnityEngine;

public class LightningBomb : MonoBehaviour
{
    public GameObject launch_sfx;
    public GameObject explode_sfx;

    private float startTime;

    private float speed;
    private Animator animator;
    private Collider2D myCollider;

    private float lifetime;
    private bool exploding;

    private void Start()
    {
        startTime = Time.time;
        Player player = LevelController.instance.player.GetComponent<Player>();
        // Bombs move at 1.75 times base plus player speed: base 8 and speedV 2 give (8 + 2) × 1.75
        // = 17.5.
        speed = (LevelController.instance.bombBaseSpeed + player.speedV) * 1.75f;
        animator = GetComponent<Animator>();
        myCollider = GetComponent<Collider2D>();

        if (GameController.instance.currentLevel >= 13 && GameController.instance.upgrade13type == "range")
        {
            lifetime = LevelController.instance.bombLifetime * 1.25f;
        } else {
            lifetime = LevelController.instance.bombLifetime;
        }
    }

    private void Update()
    {
        if (GameController.instance.paused)
        {
            // As in LaserBolt, pause time is added to startTime so it does not age the bomb.
            startTime += Time.deltaTime;
            return;
        }

        if (Time.time >= startTime + lifetime)
        {
            // The collider is switched off and back on around the tag change so overlapping
            // colliders register a fresh contact under the new tag.
            myCollider.enabled = false;
            exploding = true;
            launch_sfx.SetActive(false);
            explode_sfx.SetActive(true);
            if (GameController.instance.currentLevel >= 13 && GameController.instance.upgrade13type == "size")
            {
                animator.SetTrigger("bigexplode");
            } else
            {
                animator.SetTrigger("explode");
            }
            transform.tag = "LightningBomb";
            myCollider.enabled = true;
        }

        if (animator.GetCurrentAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("explosion_finished"))
        {
            Destroy(gameObject);
        }
       
    }

    private void FixedUpdate()
    {
        if (GameController.instance.paused)
        {
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            return;
        }
        // Once retagged, the bomb is held in place for the explosion.
        if (transform.tag != "LightningBomb") {
            GetComponent<Rigidbody2D>().velocity = transform.up * speed;
        } else
        {
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // && binds tighter than ||, so a Shield destroys the bomb even mid-explosion, while a
        // Blockade does so only before exploding starts.
        if (other.tag == "Shield" || other.tag == "Blockade" && !exploding)
        {
            Destroy(gameObject);
        }
    }
}
