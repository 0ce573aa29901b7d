/*
 * Debug helpers: Win clears the mothership's component and engine counts and its death-cannon
 * flag, GodMode sets player hp to 50000, and MaxLives sets lives to 6.
 */
using UnityEngine;

public class Testing : MonoBehaviour {

    public void Win()
    {
        LevelController.instance.motherShip.shipComponentCount = 0;
        LevelController.instance.motherShip.shipEngineCount = 0;
        LevelController.instance.motherShip.deathCannonExists = false;
    }

    public void FullscreenToggle()
    {
        int num = PlayerPrefs.GetInt("resolution");
        if (num == 1)
        {
            Screen.SetResolution(450, 768, true);
        }
        // An unset preference reads as 0 and is treated as preset 2, which is 525 x 896.
        if (num == 2 || num == 0) //default
        {
            Screen.SetResolution(525, 896, true);
        }
        if (num == 3)
        {
            Screen.SetResolution(600, 1024, true);
        }
        if (num == 4)
        {
            Screen.SetResolution(675, 1152, true);
        }
        if (num == 5)
        {
            Screen.SetResolution(750, 1280, true);
        }
        if (num == 6)
        {
            Screen.SetResolution(825, 1408, true);
        }
        if (num == 7)
        {
            Screen.SetResolution(900, 1536, true);
        }

        // The portrait preset sizes are applied fullscreen, with the game canvas reference set to
        // 1638 x 1024.
        LevelController.instance.uiManager.gameCanvasScaler.referenceResolution = new Vector2(1638, 1024);
    }

    public void GodMode()
    {
        LevelController.instance.player.hp = 50000;
    }

    public void MaxLives()
    {
        LevelController.instance.playerLives = 6;
    }
}
