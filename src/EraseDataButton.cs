/*
 * Deletes every saved player preference and reloads the scene named Action.
 */
using UnityEngine;
using UnityEngine.UI;

public class EraseDataButton : MonoBehaviour {

	public void Clear()
	{
		PlayerPrefs.DeleteAll();
		Application.LoadLevel("Action");
	}
}
