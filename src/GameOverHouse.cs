/*
 * Decorates a house on the game-over panel: on a loss it may catch fire once, and on a win it
 * spawns fireworks at random intervals.
 */
using UnityEngine;

public class GameOverHouse : MonoBehaviour {
    public GameObject housefire;
    public GameObject firework;
    public int minX, maxX, minY, maxY;
    public bool onfire;
    private GameOverPanel gameOverPanel;
  
    public GameObject fire;

    private float fireTimer;

	// Use this for initialization
	void Awake () {
        gameOverPanel = GetComponentInParent<GameOverPanel>();
	}
	
	// Update is called once per frame
	void Update () {
        if (!onfire && gameOverPanel.lose)
        {
            onfire = true;

            // The int overload of Random.Range excludes its maximum, so x falls between minX and
            // maxX - 1.
            float x = Random.Range(minX, maxX);
            float y = Random.Range(minY, maxY);
            // Two independent 60% rolls give zero, one or two fires, and both use the same
            // position.
            if (Random.Range(0.0f, 1.0f) > .4f)
            {
                fire = Instantiate(housefire);
                fire.transform.SetParent(this.transform);
                fire.transform.localPosition = new Vector3(x, y, 0);
            }
            if (Random.Range(0.0f, 1.0f) > .4f)
            {
                fire = Instantiate(housefire);
                fire.transform.SetParent(this.transform);
                fire.transform.localPosition = new Vector3(x, y, 0);
            }
        }

        if (onfire && gameOverPanel.win)
        {
            onfire = false;
        }

        // On each frame after fireTimer has passed there is a 30% chance to launch a firework;
        // after a launch the next one is held off for 1 to 2 seconds.
        if (gameOverPanel.win && Time.time > fireTimer && firework != null && Random.Range(0.0f, 1.0f) < .3f)
        {
            GameObject thisFire = Instantiate(firework);
            thisFire.transform.position = this.transform.position;
            thisFire.transform.SetParent(this.transform);
            fireTimer = Time.time + Random.Range(1.0f, 2.0f);
        }
	}
}
