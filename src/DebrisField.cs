/*
 * On start, passes itself to the RegisterField method of the nearest DebrisManagerV among its
 * parents.
 */
using UnityEngine;

public class DebrisField : MonoBehaviour {

    
	void Start () {

        GetComponentInParent<DebrisManagerV>().RegisterField(this);
        
    }
}
