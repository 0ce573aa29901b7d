using System.Collections;
using UnityEngine;

/// <summary>
/// Singleton that runs a level: puts the level's mothership in place, opens the launch panel,
/// starts and ends each run, and decides between the next fighter, the tally and game over.
/// </summary>
public class LevelController : MonoBehaviour
{
	public static LevelController instance;

	public Player player;
	public MotherShip motherShip;
	public GameObject[] motherShips;	// One prefab per level; new game+ levels fly the same 30

	public LaunchPanel launchPanel;
	public LevelEndPanel levelEndPanel;
	public GameOverPanel gameOverPanel;
	public InGameSettingsPanel ingameSettings;
	public UIManager uiManager;

	[Header("Prefabs")]
	public FloatingNumbers floatingNumbers;
	public GameObject explosion1;
	public GameObject explosion3;
	public GameObject explosion5;
	public GameObject xplosionSfx;
	public GameObject xplosionSfx2;

	[Header("Level state")]
	public bool levelActive;
	public bool levelWin;
	public bool allClear;
	public bool launching;
	public int playerLives = 6;
	public int levelScore;
	public int shotsFired;
	public int bombsFired;
	public int levelLength;
	public int targetPadding = 2;

	[Header("Tuning")]
	public float cannonShotSpeed = 5f;
	public float cannonShotLife = 3f;
	public float fireDistance = 8f;
	public float enemyFighterSpeed = 3f;
	public float enemyFighterFireRate = 1.5f;
	public float enemyFighterLifetime = 8f;
	public float laserBaseSpeed = 12f;
	public float laserLifetime = 1.2f;
	public float laserFireRate = 0.2f;
	public float bombBaseSpeed = 2f;
	public float bombLifetime = 1f;
	public float bombFireRate = 1.5f;
	public float baseSpeedV = 3f;
	public float baseSpeedH = 4f;
	public float minSpeedV = 2f;
	public float maxSpeedV = 6f;
	public float magnatorEffectFactor = 0.5f;
	public float magnatorRingSpeed = 2f;
	public float magnatorRingLife = 4f;
	public float magnatorRingEffectLife = 3f;
	public float missileShotSpeed = 3f;
	public float missileShotLife = 4f;

	// The pilot manual's radar page opens at level 10, and so does the radar.
	private const int xadarLevel = 10;

	void Awake()
	{
		if (instance == null)
			instance = this;
		else if (instance != this)
			Destroy(gameObject);
	}

	void Update()
	{
		if (!levelActive || levelWin)
			return;

		// The boss reveal clears the field; it is over once a cannon's pan has completed.
		if (allClear)
		{
			foreach (DeathCannon cannon in motherShip.GetComponentsInChildren<DeathCannon>())
			{
				if (cannon.panCompleted)
					allClear = false;
			}
		}

		if (TargetsRemaining() == 0 && !motherShip.deathCannonExists)
		{
			levelWin = true;
			allClear = true;
			player.WarpOut();
			StartCoroutine(WaitWarpOut());
		}
	}

	/// <summary>
	/// The count the launch panel and the HUD show.
	/// </summary>
	public int TargetsRemaining()
	{
		return Mathf.Clamp(motherShip.shipComponentCount - targetPadding, 0, 1000) + motherShip.shipEngineCount;
	}

	IEnumerator WaitWarpOut()
	{
		// Lets the warp animation play before the tally.
		yield return new WaitForSeconds(2f);
		LevelEnd();
	}

	/// <summary>
	/// New game+ levels 41-70 fly the campaign's levels 1-30.
	/// </summary>
	int CampaignLevel(int level)
	{
		if (GameController.instance.newGamePlus)
			return level - 40;
		return level;
	}

	public int LastLevel()
	{
		if (GameController.instance.newGamePlus)
			return GameController.instance.maxLevel + 40;
		return GameController.instance.maxLevel;
	}

	public void StartGame()
	{
		if (motherShip)
			Destroy(motherShip.gameObject);

		GameObject ship = Instantiate(motherShips[CampaignLevel(GameController.instance.currentLevel) - 1]);
		motherShip = ship.GetComponent<MotherShip>();
		levelLength = motherShip.shipDistance;

		levelActive = false;
		levelWin = false;
		allClear = false;
		levelScore = 0;
		shotsFired = 0;
		bombsFired = 0;
		GameController.instance.scoreLocked = false;

		MusicController.instance.MixTrack();
		launchPanel.OpenPanel();
	}

	public void StartAction()
	{
		levelActive = true;
		player.RegisterStartAction();
		StatsTracker.instance.RecordStat("FighterLaunched");
		uiManager.EnableGUI();

		if (CampaignLevel(GameController.instance.currentLevel) >= xadarLevel)
			uiManager.EnableXadar();
		else
			uiManager.DisableXadar();
	}

	/// <summary>
	/// Called by the ship when it is recovered or has exploded, and after the warp out of a won
	/// level; only the first call of a run acts.
	/// </summary>
	public void LevelEnd()
	{
		if (!levelActive)
			return;

		levelActive = false;
		uiManager.DisableGUI();
		StatsTracker.instance.RegisterRunEnd();

		if (levelWin)
		{
			int level = GameController.instance.currentLevel;
			if (level < LastLevel() && level + 1 > GameController.instance.highestLevel)
			{
				GameController.instance.highestLevel = level + 1;
				PlayerPrefs.SetInt("highestLevel", level + 1);
			}
			levelEndPanel.gameObject.SetActive(true);
			levelEndPanel.ShowScores();
		}
		else if (playerLives > 0)
		{
			launchPanel.OpenPanel();
		}
		else
		{
			GameController.instance.gameActive = false;
			gameOverPanel.gameObject.SetActive(true);
			gameOverPanel.Lose();
		}
	}

	/// <summary>
	/// The tally's launch button: on to the next mission, or the game is won after the last level.
	/// </summary>
	public void NextLevel()
	{
		levelEndPanel.gameObject.SetActive(false);

		if (GameController.instance.currentLevel >= LastLevel())
		{
			StatsTracker.instance.CheckAwardSeven();
			GameController.instance.gameActive = false;
			gameOverPanel.gameObject.SetActive(true);
			gameOverPanel.Win();
		}
		else
		{
			MenuManager.instance.solarMap.StartMission(GameController.instance.currentLevel + 1);
		}
	}

	/// <summary>
	/// Quitting to the menu ends the run and the game.
	/// </summary>
	public void EndGame()
	{
		StopAllCoroutines();
		if (levelActive)
			StatsTracker.instance.RegisterRunEnd();

		levelActive = false;
		levelWin = false;
		allClear = false;
		launching = false;
		GameController.instance.gameActive = false;
		GameController.instance.paused = false;

		if (motherShip)
			Destroy(motherShip.gameObject);

		player.shipActive = false;
		uiManager.DisableGUI();
		uiManager.DisableXadar();
		launchPanel.gameObject.SetActive(false);
		levelEndPanel.gameObject.SetActive(false);
		gameOverPanel.gameObject.SetActive(false);
	}
}
