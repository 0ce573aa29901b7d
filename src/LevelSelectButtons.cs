/*
 * Level select button that hides itself when its level is beyond the highest one reached, and
 * starts that level when pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectButtons : MonoBehaviour {

	public int buttonLevel;
	
	
	// Use this for initialization
	void Start () 
	{
    }

	// Update is called once per frame
	void Update () 
	{
        int maxLevel = GameController.instance.highestLevel;
        if (GameController.instance.newGamePlus)
        {
            // In New Game Plus, levels are numbered 40 higher, so a stored 45 becomes 5. Level 1
            // always stays visible.
            maxLevel -= 40;
        }

        if (buttonLevel > maxLevel && buttonLevel != 1)
        {
            gameObject.SetActive(false);
        }
        
    }

	public void StartSelectedLevel()
	{
        GameController.instance.currentLevel = buttonLevel;
        if (GameController.instance.newGamePlus)
        {
            GameController.instance.currentLevel += 40;
        }

		// A new run begins with six lives and zero score only when no game is active yet.
		if (!GameController.instance.gameActive) {
			LevelController.instance.playerLives = 6;
			GameController.instance.gameActive = true;
            GameController.instance.score = 0;
        }
		MenuManager.instance.CloseMenu();
        // Levels 7, 13, 19 and 25 go to the commander's upgrade screen instead of starting
        // directly.
        if (buttonLevel == 7 || buttonLevel == 13 || buttonLevel == 19 || buttonLevel == 25)
        {
            MenuManager.instance.solarMap.commander.UpgradeStart(buttonLevel);
        }
        else
        {
            LevelController.instance.StartGame();
            MenuManager.instance.solarMap.Close();
        }
        GetComponentInParent<UIZoomOpener>().Close();
	}
}
