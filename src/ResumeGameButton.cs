using UnityEngine;
using UnityEngine.UI;

public class ResumeGameButton : MonoBehaviour {


	public InGameSettingsPanel settingsPanel;


    /// <summary>
    /// Saves both volume sliders, then unpauses and hides the panel.
    /// </summary>
    public void Resume()
    {
        float mVol = settingsPanel.masterVolSlider.value;
        float mVol2 = settingsPanel.musicVolSlider.value;
        PlayerPrefs.SetFloat("masterVol", mVol);
        PlayerPrefs.SetFloat("musicVol", mVol2);
        GameController.instance.paused = false;
          settingsPanel.gameObject.SetActive(false);
    }
}
