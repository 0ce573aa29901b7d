/*
 * When it starts, makes the object it is attached to the UI event system's selected object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonSelectOnStart : MonoBehaviour {

	void Start () {
        
        EventSystem.current.SetSelectedGameObject(this.gameObject);
	}
}
