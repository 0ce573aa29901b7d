/*
 * Hides its own object and reopens the main menu.
 */
using UnityEngine;

public class MainMenuButton : MonoBehaviour {

	
	public void MainMenu()
	{
		gameObject.SetActive(false);
		MenuManager.instance.OpenMenu();

	}
}
