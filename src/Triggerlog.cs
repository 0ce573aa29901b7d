/*
 * Logs the tag of every collider that enters this object's trigger.
 */
using UnityEngine;

public class Triggerlog : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        Debug.Log(other.tag);
    }
}
