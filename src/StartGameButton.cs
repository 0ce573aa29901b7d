using UnityEngine;

/// <summary>
/// Starts a new run, in new-game-plus mode when newGamePlusButton is set.
/// </summary>
public class StartGameButton : MonoBehaviour {

    public bool newGamePlusButton;

    public void StartGame()
	{
        if (newGamePlusButton)
        {
            GameController.instance.newGamePlus = true;
            // The new-game-plus branch calls StartMission(50) and then also reaches
            // StartMission(10) below.
            MenuManager.instance.solarMap.StartMission(50);
        }
        else
        {
            GameController.instance.newGamePlus = false;
        }

        MenuManager.instance.solarMap.StartMission(10);

	}
}
