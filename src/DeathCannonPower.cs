/*
 * A power node that counts itself into its parent DeathCannon on wake. On the first laser or
 * piercing laser hit, it takes itself back out before the base hit handling runs; explosion3
 * contacts are ignored.
 */
using UnityEngine;

public class DeathCannonPower : EnemyObject {
    
    DeathCannon parentCannon;

    void Awake()
    {

        parentCannon = GetComponentInParent<DeathCannon>();
        parentCannon.cannonPowerCount++;


    }

    new void OnTriggerEnter2D(Collider2D other)
    {

        if(other.tag == "explosion3")
        {
            return;
        }

        if(other.tag == "LaserBolt" || other.tag == "PiercingLaserBolt")
        {
            if (!destroyed)
            {
                parentCannon.cannonPowerCount--;
                base.OnTriggerEnter2D(other);
            }
           
        }

       
           
       
    }




}
