/*
 * Starts a mission from the solar map. It sets New Game Plus from the button's flag and passes 50
 * to StartMission in that mode, or 10 otherwise.
 */
using UnityEngine;

public class StartGameButton : MonoBehaviour {

    public bool newGamePlusButton;

    public void StartGame()
	{
        if (newGamePlusButton)
        {
            GameController.instance.newGamePlus = true;
            MenuManager.instance.solarMap.StartMission(50);
        }
        else
        {
            GameController.instance.newGamePlus = false;
            MenuManager.instance.solarMap.StartMission(10);
        }

	}
}
