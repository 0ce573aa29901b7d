/*
 * Pause-menu settings panel that copies GameController's volume and screen state into its UI
 * controls and writes changes back. Open fills the sliders and sets controller focus, and the
 * slider callbacks apply volume live. Resume or AcceptOptions then save the settings to
 * PlayerPrefs, clear the paused flag and Close the panel. The fullscreen buttons' interactable
 * flags also record the current screen mode: fsOnButton is interactable while windowed.
 * SliderUpdate and AcceptOptions read those flags instead of GameController, so ResInfoUpdate must
 * set them first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InGameSettingsPanel : MonoBehaviour
{

	public Slider masterVolSlider;
	public Slider musicVolSlider;

	public Slider resSlider;
	public Text resText;

	public Button fsOnButton;
	public Button fsOffButton;
	public GameObject optionsButton;
	public GameObject defaultButton;
	public GameObject pilotManual;
	
	/// <summary>
	/// When set, time spent with the panel open adds to StatsTracker's paused counter, and Resume
	/// asks it to check the award.
	/// </summary>
	public bool trackPausedTime;

	void Update()
	{
		// Update only runs while the panel object is active, so Escape or Pause here closes the
		// open panel through Resume.
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("Pause"))
			Resume();
		
		if (trackPausedTime)
			StatsTracker.instance.awardNinePausedCounter += Time.deltaTime;
	}

	public void Open()
	{
		gameObject.SetActive(true);

		//Set values to current values
		masterVolSlider.value = GameController.instance.masterVolume;
		musicVolSlider.value = GameController.instance.musicVolume;
		if (resSlider != null)
			ResInfoUpdate();
		EventSystem.current.SetSelectedGameObject(defaultButton);

	}

	public void UpdateVolume()
	{
		GameController.instance.musicVolume = musicVolSlider.value;
		GameController.instance.masterVolume = masterVolSlider.value;

		// The stored volumes change even while muted; only the audible listener volume waits, so
		// moving a slider does not undo the mute.
		if (!GameController.instance.muted)
			AudioListener.volume = masterVolSlider.value;
	}

	public void Resume()
	{
		// While the pilot manual is showing, Escape is ignored and the panel stays open beneath
		// it.
		if(pilotManual && pilotManual.activeSelf)
			return;

		if (trackPausedTime)
			StatsTracker.instance.CheckAwardNine();

		SaveSoundSettings();

		Close();
	}

	void SaveSoundSettings()
	{

		//Save volume settings
		PlayerPrefs.SetFloat("masterVol", masterVolSlider.value);
		PlayerPrefs.SetFloat("musicVol", musicVolSlider.value);

		// The pause flag is cleared here, so both Resume and AcceptOptions unpause the game; Close
		// on its own does not.
		GameController.instance.paused = false;

		//Save mute setting
		if (GameController.instance.muted)
			PlayerPrefs.SetInt("muted", 1);
		else
			PlayerPrefs.SetInt("muted", 0);
		
	}

	public void QuitToMenu()
	{
		LevelController.instance.EndGame();
		MenuManager.instance.OpenMenu();
		Resume();
	}

	public void ResInfoUpdate()
	{
		//Screen mode alters slider range
		if (GameController.instance.fullscreen)
		{
			fsOnButton.interactable = false;
			fsOffButton.interactable = true;

			resSlider.maxValue = 6;
		}
		else {
			fsOnButton.interactable = true;
			fsOffButton.interactable = false;

			resSlider.maxValue = 7;                     
		}

		// An unset "resolution" key reads as 0, which matches no label in SliderUpdate, so resText
		// keeps its previous text.
		resSlider.value = PlayerPrefs.GetInt("resolution");

		SliderUpdate();

	}

	public void SliderUpdate()
	{
		// Windowed and fullscreen read the same slider value from separate tables; for example,
		// value 3 shows "600 x 1024" windowed and "1440 x 900" fullscreen.
		if (fsOnButton.interactable)
		{
			resSlider.maxValue = 7;

			if (resSlider.value == 1)
			{
				resText.text = "450 x 768";
			}
			if (resSlider.value == 2)
			{
				resText.text = "525 x 896";
			}
			if (resSlider.value == 3)
			{
				resText.text = "600 x 1024";
			}
			if (resSlider.value == 4)
			{
				resText.text = "675 x 1152";
			}
			if (resSlider.value == 5)
			{
				resText.text = "750 x 1280";
			}
			if (resSlider.value == 6)
			{
				resText.text = "825 x 1408";
			}
			if (resSlider.value == 7)
			{
				resText.text = "900 x 1536";
			}
            
		}
		else if (fsOffButton.interactable)
		{
			resSlider.maxValue = 6;

			if (resSlider.value == 1)
			{
				resText.text = "1280 x 800";
			}
			if (resSlider.value == 2)
			{
				resText.text = "1366 x 768";
			}
			if (resSlider.value == 3)
			{
				resText.text = "1440 x 900";
			}
			if (resSlider.value == 4)
			{
				resText.text = "1600 x 900";
			}
			if (resSlider.value == 5)
			{
				resText.text = "1920 x 1080";
			}
			if (resSlider.value == 6)
			{
				resText.text = "1920 x 1200";
			}
			if (resSlider.value == 7)
			{
				resText.text = "2560 x 1440";
			}
			if (resSlider.value == 8)
			{
				resText.text = "2560 x 1600";
			}
		}
	}

	public void AcceptOptions()
	{
		if (fsOnButton.interactable)
		{
			// Both branches store the slider index. Only the fullscreen flag differs, 0 while
			// windowed and 1 while fullscreen, and it is written before GameController applies it.
			PlayerPrefs.SetInt("resolution", (int)resSlider.value);
			PlayerPrefs.SetInt("fullscreen", 0);

			GameController.instance.SetResolution();
		}
		else
		{
			PlayerPrefs.SetInt("resolution", (int)resSlider.value);
			PlayerPrefs.SetInt("fullscreen", 1);

			GameController.instance.SetResolution();
		}
		SaveSoundSettings();
		Close();
	}

	public void Close()
	{
		if (optionsButton != null)
			EventSystem.current.SetSelectedGameObject(optionsButton);

		gameObject.SetActive(false);
	}
}
