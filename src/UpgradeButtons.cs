/*
 * Applies one upgrade chosen by name, then starts the level and closes the solar map.
 */
using UnityEngine;

public class UpgradeButtons : MonoBehaviour {

    
    public void SelectUpgrade(string name)
    {
        // Names begin with 7, 13, 19 or 25, the same level numbers for which LevelSelectButtons
        // calls UpgradeStart.
        if (name == "7laser")
        {
            LevelController.instance.player.Upgrade7Laser();
        }
        if (name == "7speed")
        {
            LevelController.instance.player.Upgrade7Speed();
        }
        if (name == "13size")
        {
            LevelController.instance.player.Upgrade13Size();
        }
        if (name == "13range")
        {
            LevelController.instance.player.Upgrade13Range();
        }
        if (name == "19defense")
        {
            LevelController.instance.player.Upgrade19Defense();
        }
        if (name == "19rear")
        {
            LevelController.instance.player.Upgrade19Rear();
        }
        if (name == "25accel")
        {
            LevelController.instance.player.Upgrade25Accel();
        }
        if (name == "25cruise")
        {
            LevelController.instance.player.Upgrade25Cruise();
        }
        if (name == "25pierce")
        {
            LevelController.instance.player.Upgrade25Pierce();
        }
        if (name == "25range")
        {
            LevelController.instance.player.Upgrade25Range();
        }
        // An unknown name matches no branch, and the level still starts, with no upgrade applied.
        LevelController.instance.StartGame();

        MenuManager.instance.solarMap.Close();
    }
}
