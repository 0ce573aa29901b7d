/*
 * Singleton that runs the title sequence and the main menu. StartSplash shows the splash; after
 * 4.5 s, or when skipped, StartIntro begins the intro. Update lets Escape or Pause skip the splash
 * and the intro, and detects when the intro reaches its menu state. It also refreshes the optional
 * menu buttons every frame from game and stats state. OpenMenu and ShowButtons bring the menu back
 * from gameplay or the solar map.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class MenuManager : MonoBehaviour
{
	public static MenuManager instance;

	public GameObject mainMenuPanel;

	public SolarMapManager solarMap;

	private Animator menuAnimator;

	public GameObject splash;

	public Animator textBoxesAnimator;

	public GameObject buttons;

	public GameObject newGameButton;
	public GameObject newGamePlusButton;
	public GameObject levelSelectButton;
	public GameObject statsButton;
	public GameObject awardButton;

	bool introRunning;
	bool menuActive;

	bool splashRunning;

	float keydelay = 0f;

	void Awake()
	{
		// A later instance destroys its own GameObject, so the first one stays as instance.
		if (instance == null)
			instance = this;
		else if (instance != this)
			Destroy(gameObject);

		menuAnimator = mainMenuPanel.GetComponent<Animator>();
	}

	//Skip intro if player presses Esc or X
	void Update ()
	{
		// keydelay holds off the intro skip for 0.2 s after a splash skip. GetKey stays true while
		// Escape is held, so one long press would otherwise skip both.
		if (introRunning && Time.time > keydelay)
		{
			if (Input.GetKey(KeyCode.Escape) || Input.GetButtonDown("Pause"))
			{
				introRunning = false;
                GameController.instance.musicPlaying = true;
				menuAnimator.SetTrigger("menu");
				textBoxesAnimator.SetTrigger("menu");
				menuActive = true;
				StartCoroutine(DelayActivateNewButton());
			}

			//Alternate way of skipping intro: when the intro finishes
			//This is for when you press Esc/X just before it finishes
			if (menuAnimator.GetCurrentAnimatorStateInfo (0).shortNameHash == Animator.StringToHash ("menu_background"))
			{
				// Focus is set here only if the intro had not already been skipped; the skip path
				// selects the button through DelayActivateNewButton.
				if (introRunning)
					EventSystem.current.SetSelectedGameObject(newGameButton);
				introRunning = false;
                GameController.instance.musicPlaying = true;
			}
		}

		if (splashRunning)
		{
			if (Input.GetKey(KeyCode.Escape) || Input.GetButtonDown("Pause"))
			{
				keydelay = Time.time + 0.2f;
				splashRunning = false;
				splash.SetActive(false);
				StartIntro();
			}
		}

		//Show/hide level select button
		if (GameController.instance.highestLevel < 2)
			levelSelectButton.SetActive(false);
		else
			levelSelectButton.SetActive(true);

		//Show/hide stats button
		if (StatsTracker.instance.fightersLaunched > 0)
			statsButton.SetActive(true);
		else
			statsButton.SetActive(false);

		//Show/hide award button
		if (StatsTracker.instance.CheckAnyAward())
			awardButton.SetActive(true);
		else
			awardButton.SetActive(false);

		//Show/hide new game+ button
		if (StatsTracker.instance.awardSevenOwned)
			newGamePlusButton.SetActive(true);
		else
			newGamePlusButton.SetActive(false);
	}

	public void CloseMenu()
	{
		mainMenuPanel.SetActive(false);
	}

	public void OpenMenu()
	{
		introRunning = false;

		mainMenuPanel.SetActive(true);

		menuAnimator.SetTrigger("menu");
		textBoxesAnimator.SetTrigger("menu");
		menuActive = true;

		StartCoroutine(DelayActivateNewButton());
		MusicController.instance.MixTrack();
	}

	IEnumerator DelayActivateNewButton()
	{
		// The button is selected after 0.55 s rather than immediately.
		yield return new WaitForSeconds(0.55f);
		EventSystem.current.SetSelectedGameObject(newGameButton);
	}

	public void HideButtons()
	{
		buttons.SetActive(false);
	}

	public void ShowButtons()
	{
		buttons.SetActive(true);
		EventSystem.current.SetSelectedGameObject(newGameButton);
	}

	public void StartIntro()
	{
		mainMenuPanel.SetActive(true);
		introRunning = true;
	}

	public void StartSplash()
	{
		splash.SetActive(true);
		splashRunning = true;
		StartCoroutine(WaitStartIntro());
	}

	IEnumerator WaitStartIntro()
	{
		yield return new WaitForSeconds(4.5f);

		// If the menu was already opened before the 4.5 s ran out, the timed intro start is
		// skipped.
		if (!menuActive)
		{
			splashRunning = false;
			splash.SetActive(false);
			StartIntro();
		}
	}
}
