/*
 * Coordinates a boss's death cannons. Turrets count themselves into cannonTurretCount, and when it
 * reaches zero the cannons open once, with boss music, a camera pan and timed coroutines. One
 * cannon opens below adjusted level 26, and two open from that level on. Each frame it also checks
 * power: when no cannon has any left, it zeroes the mothership's component count and clears its
 * death cannon flag.
 */
using UnityEngine;
using System.Collections;

public class DeathCannonManager : MonoBehaviour {

    public DeathCannon[] deathCannons;

    public int cannonTurretCount;
    bool cannonActivated;



	// Use this for initialization
	void Start () {

        LevelController.instance.motherShip.deathCannonExists = true;

    }
	
	// Update is called once per frame
	void Update () {

        if (cannonTurretCount == 0 && !cannonActivated)
        {
            
            OpenCannons();
        }

        bool powerCheck = false;

        foreach (DeathCannon cannon in deathCannons)
        {
            if(cannon.cannonPowerCount > 0)
            {
                powerCheck = true;
            }
        }

        if (powerCheck == false)
        {
            LevelController.instance.motherShip.shipComponentCount = 0;
            LevelController.instance.motherShip.deathCannonExists = false;
        }
        
    }


    void OpenCannons()
    {
        cannonActivated = true;
        MusicController.instance.BossTrack();

        LevelController.instance.allClear = true;

        // New Game Plus levels are offset by 40, so level 66 in that mode counts as 26 and uses
        // the two-cannon sequence.
        int actualLevel = GameController.instance.currentLevel;
        if (GameController.instance.newGamePlus)
        {
            actualLevel -= 40;
        }


        if (actualLevel < 26)
        {
            StartCoroutine(WaitOpen1());
            Vector2 lookDir = deathCannons[0].transform.position;
            // The camera target sits three units below each cannon.
            lookDir.y -= 3;

            CameraFollower.instance.PanAndWatch(lookDir);
        }
        else
        {
            StartCoroutine(WaitOpen2());
            Vector2 lookDir = deathCannons[0].transform.position;
            lookDir.y -= 3;
            Vector2 lookDir2 = deathCannons[1].transform.position;
            lookDir2.y -= 3;
            CameraFollower.instance.PanAndWatch2(lookDir, lookDir2);
        }
        

    }

    IEnumerator WaitOpen1()
    {

        yield return new WaitForSeconds(7f);
        deathCannons[0].OpenCannon();
        yield return new WaitForSeconds(7.75f);

        deathCannons[0].panCompleted = true;

    }

    IEnumerator WaitOpen2()
    {

        // The two cannons open five seconds apart, and both may fire 15.75 seconds after the
        // sequence begins.
        yield return new WaitForSeconds(5f);
        deathCannons[0].OpenCannon();
        yield return new WaitForSeconds(5f);
        deathCannons[1].OpenCannon();
        yield return new WaitForSeconds(5.75f);

        deathCannons[0].panCompleted = true;
        deathCannons[1].panCompleted = true;

    }
}
