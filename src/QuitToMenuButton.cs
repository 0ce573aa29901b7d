/*
 * Hides the in-game settings panel, ends the current game and opens the main menu.
 */
using UnityEngine;

public class QuitToMenuButton : MonoBehaviour {
    
    public void Click()
    {
        LevelController.instance.ingameSettings.gameObject.SetActive(false);

        LevelController.instance.EndGame();
        MenuManager.instance.OpenMenu();
    }


}
