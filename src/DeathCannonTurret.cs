/*
 * Ties a turret to one or more death cannon managers. It adds one to each manager's turret count
 * at start, and subtracts one from each on the first frame its EnemyObject reports destroyed.
 */
using UnityEngine;

public class DeathCannonTurret : MonoBehaviour {

	public DeathCannonManager[] parentCannons;

	protected bool destroyed;

	EnemyObject enemyObject;
	
	// Use this for initialization
	void Start () {

        foreach (DeathCannonManager cannon in parentCannons)
        {
            cannon.cannonTurretCount++;
        }
        enemyObject = GetComponent<EnemyObject>();
	}
	
	// Update is called once per frame
	void Update () 
	{
        if (enemyObject.destroyed && !destroyed)
        {
            destroyed = true;

            foreach(DeathCannonManager cannon in parentCannons)
            {
                cannon.cannonTurretCount--;
            }
        }

	}

    
}
