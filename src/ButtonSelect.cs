/*
 * Waits delay seconds in a coroutine, then makes newDefaultButton the UI event system's selected
 * object; each GoSelect call starts its own wait.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class ButtonSelect : MonoBehaviour {

	public GameObject newDefaultButton;
	public float delay = 0.55f;

	public void GoSelect()
	{
		StartCoroutine(WaitActivate());
	}

	IEnumerator WaitActivate()
	{
		yield return new WaitForSeconds(delay);

		EventSystem.current.SetSelectedGameObject(newDefaultButton);
	}

}
