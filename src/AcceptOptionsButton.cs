/*
 * Applies the resolution picked on a slider: steps 1 to 7 select windowed portrait sizes that grow
 * by 75 by 128 pixels per step, and the step is then saved in player preferences.
 */
using UnityEngine;
using UnityEngine.UI;

public class AcceptOptionsButton : MonoBehaviour {

	public Slider resSlider;

	public void AcceptOptions()
	{
        // For example, step 3 selects 600 by 1024. A value outside 1 to 7 matches no branch and
        // leaves the screen as it is.
        if (resSlider.value == 1)
        {
            Screen.SetResolution(450, 768, false);
        }
        if (resSlider.value == 2)
        {
            Screen.SetResolution(525, 896, false);
        }
        if (resSlider.value == 3)
        {
            Screen.SetResolution(600, 1024, false);
        }
        if (resSlider.value == 4)
        {
            Screen.SetResolution(675, 1152, false);
        }
        if (resSlider.value == 5)
        {
            Screen.SetResolution(750, 1280, false);
        }
        if (resSlider.value == 6)
        {
            Screen.SetResolution(825, 1408, false);
        }
        if (resSlider.value == 7)
        {
            Screen.SetResolution(900, 1536, false);
        }
        PlayerPrefs.SetInt("resolution", (int)resSlider.value);
        
	}
}
