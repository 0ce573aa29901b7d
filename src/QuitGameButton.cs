/*
 * Asks the application to quit when pressed.
 */
using UnityEngine;

public class QuitGameButton : MonoBehaviour {
    

	public void QuitGame()
	{
		Application.Quit();
	}
}
