/*
 * Saves the maximum level as the highest level reached and reloads the Action scene.
 */
using UnityEngine;

public class MaxButton : MonoBehaviour {

    public void Click()
    {
        PlayerPrefs.SetInt("highestLevel",GameController.instance.maxLevel);
        Application.LoadLevel("Action");
    }
}
