/*
 * Moves a laser bolt along its facing at a speed fixed at spawn, and destroys it at the end of its
 * lifetime, on level all-clear, or on touching a Shield or Blockade. While paused it stands still
 * and its start time slides forward, so paused time does not age it.
 */
using UnityEngine;

public class LaserBolt : MonoBehaviour
{
    private float startTime;

    private float speed;
    private Animator animator;

    private void Start()
    {
        startTime = Time.time;
        // Base speed rises 1% per level and the player's speedV is then added: base 10 at level 20
        // gives 10 × 1.2 = 12, plus speedV.
        float baseSpeed = LevelController.instance.laserBaseSpeed * (1f + (0.01f * GameController.instance.currentLevel));
        speed = baseSpeed + LevelController.instance.player.GetComponent<Player>().speedV;
        animator = GetComponent<Animator>();
    }

    private void Update()
    {
        if (GameController.instance.paused)
        {
            startTime += Time.deltaTime;
            return;
        }

        if (Time.time >= startTime + LevelController.instance.laserLifetime - 0.5f)
        {
            animator.SetTrigger("fade");
        }

        if (Time.time >= startTime + LevelController.instance.laserLifetime || LevelController.instance.allClear)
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
        GetComponent<Rigidbody2D>().velocity = transform.up * speed;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Shield" || other.tag == "Blockade")
        {
            Destroy(gameObject);
        }
    }
}
