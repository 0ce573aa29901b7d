/*
 * Saves the master and music volume sliders from the settings panel to player preferences, then
 * clears the paused flag and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResumeGameButton : MonoBehaviour {


	public InGameSettingsPanel settingsPanel;


    public void Resume()
    {
        PlayerPrefs.SetFloat("masterVol", settingsPanel.masterVolSlider.value);
        PlayerPrefs.SetFloat("musicVol", settingsPanel.musicVolSlider.value);
        GameController.instance.paused = false;
          settingsPanel.gameObject.SetActive(false);
    }
}
