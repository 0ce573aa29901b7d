using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Empty placeholder component with no behaviour.
/// </summary>
public class BattleGroupButton : MonoBehaviour {
	

	// Use this for initialization
	void Start () {
        
    }

	// Update is called once per frame
	void Update () {

	}
}
