using UnityEngine;

/// <summary>
/// Singleton that holds the run, the progress and the settings; reads the saved settings and
/// progress when the scene loads (the screen mode in SetResolution) and starts the menu's splash
/// once the scene is up.
/// </summary>
public class GameController : MonoBehaviour
{
	public static GameController instance;

	public string version = "version 1.0";

	public bool paused;
	public bool gameActive;
	public bool newGamePlus;
	public bool musicPlaying;

	public int currentLevel = 1;
	public int highestLevel = 1;
	public int maxLevel = 30;

	[Header("Score")]
	public int score;
	public bool scoreLocked;
	public int distanceBonus = 2;
	public int costPerShot = 1;
	public int costPerBomb = 5;
	public int fighterCost = 100;

	[Header("Settings")]
	public float masterVolume = 1f;
	public float musicVolume = 1f;
	public bool muted;
	public bool fullscreen;

	[Header("Upgrades")]
	public string upgrade7type = string.Empty;
	public string upgrade13type = string.Empty;
	public string upgrade19type = string.Empty;
	public string upgrade25type = string.Empty;
	public float baseLaserLifetime = 1.2f;

	void Awake()
	{
		// A second copy destroys itself so the static instance always points to the first one.
		if (instance == null)
			instance = this;
		else if (instance != this)
			Destroy(gameObject);

		highestLevel = PlayerPrefs.GetInt("highestLevel", 1);
		muted = PlayerPrefs.GetInt("muted") == 1;
		masterVolume = PlayerPrefs.GetFloat("masterVol", 1f);
		musicVolume = PlayerPrefs.GetFloat("musicVol", 1f);

		if (muted)
			AudioListener.volume = 0;
		else
			AudioListener.volume = masterVolume;
	}

	void Start()
	{
		SetResolution();
		MenuManager.instance.StartSplash();
	}

	/// <summary>
	/// Applies the saved "resolution" and "fullscreen" to the screen, the game canvas and the
	/// side panels.
	/// </summary>
	public void SetResolution()
	{
		UIManager uiManager = LevelController.instance.uiManager;
		SplashLoader.SetResolution(uiManager.gameCanvasScaler);
		fullscreen = PlayerPrefs.GetInt("fullscreen") == 1;
		uiManager.SetWidescreen(Screen.height);
	}
}
