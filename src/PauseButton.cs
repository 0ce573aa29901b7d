/*
 * Sets the game's paused flag and opens the in-game settings panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseButton : MonoBehaviour {

    

    public void Pause()
    {
        GameController.instance.paused = true;

        LevelController.instance.ingameSettings.Open();


    }
}
