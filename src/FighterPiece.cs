/*
 * Turns off this object's polygon collider once it enters a Blockade- or Shield-tagged trigger, so
 * it registers no further contacts.
 */
using UnityEngine;

public class FighterPiece : MonoBehaviour
{
    protected void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Blockade" || other.tag == "Shield")
        {
            //be invincible
            GetComponent<PolygonCollider2D>().enabled = false;
        }
    }
}
