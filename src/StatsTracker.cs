using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Singleton that keeps the lifetime totals and the awards, saved in PlayerPrefs under the names of
/// their fields.
/// </summary>
public class StatsTracker : MonoBehaviour
{
	public static StatsTracker instance;

	// Award thresholds: targets destroyed since launch, engines destroyed since launch and seconds
	// spent in the pause panel.
	public const int awardOneTargetGoal = 15;
	public const int awardTwoEngineGoal = 2;
	public const float awardNinePauseGoal = 60f;

	[Header("Totals")]
	public int topScore;
	public int fightersLaunched;
	public int fightersLost;
	public int fightersRecovered;
	public int shotsFired;
	public int bombsFired;
	public int cannons;
	public int turrets;
	public int fuelTanks;
	public int powerGenerators;
	public int exhaustPorts;
	public int sensors;
	public int engines;
	public int shieldGenerators;
	public int dockedTurrets;
	public int magnators;
	public int fighterBays;
	public int enemyFighters;
	public int toughCannons;
	public int toughTurrets;
	public int sensorWithShields;
	public int engineWithShields;

	[Header("Awards")]
	public Award award1;
	public Award award2;
	public Award award3;
	public Award award4;
	public Award award5;
	public Award award6;
	public Award award7;
	public Award award8;
	public Award award9;
	public Award award10;

	public bool awardOneOwned;
	public bool awardTwoOwned;
	public bool awardThreeOwned;
	public bool awardFourOwned;
	public bool awardFiveOwned;
	public bool awardSixOwned;
	public bool awardSevenOwned;
	public bool awardEightOwned;
	public bool awardNineOwned;
	public bool awardTenOwned;

	public int awardOneLevelTargets;
	public int awardTwoEngines;
	public float awardNinePausedCounter;

	// What each recorded stat or enemy tag adds one to.
	static readonly Dictionary<string, string> statTotals = new Dictionary<string, string>
	{
		{"FighterLaunched", "fightersLaunched"}, {"FighterLost", "fightersLost"},
		{"FighterRecovered", "fightersRecovered"}, {"Laser", "shotsFired"}, {"Bomb", "bombsFired"},
		{"Cannon", "cannons"}, {"Turret", "turrets"}, {"FuelTank", "fuelTanks"},
		{"PowerGenerator", "powerGenerators"}, {"ExhaustPort", "exhaustPorts"}, {"Sensor", "sensors"},
		{"Engine", "engines"}, {"ShieldGenerator", "shieldGenerators"}, {"DockedTurret", "dockedTurrets"},
		{"Magnator", "magnators"}, {"FighterBay", "fighterBays"}, {"EnemyFighter", "enemyFighters"},
		{"ToughCannon", "toughCannons"}, {"ToughTurret", "toughTurrets"},
		{"SensorWithShield", "sensorWithShields"}, {"EngineWithShield", "engineWithShields"}
	};

	static readonly string[] ownedNames = {"awardOneOwned", "awardTwoOwned", "awardThreeOwned",
		"awardFourOwned", "awardFiveOwned", "awardSixOwned", "awardSevenOwned", "awardEightOwned",
		"awardNineOwned", "awardTenOwned"};

	void Awake()
	{
		if (instance == null)
			instance = this;
		else if (instance != this)
			Destroy(gameObject);

		topScore = PlayerPrefs.GetInt("topScore");
		foreach (string total in statTotals.Values)
			Field(total).SetValue(this, PlayerPrefs.GetInt(total));
		foreach (string owned in ownedNames)
			Field(owned).SetValue(this, PlayerPrefs.GetInt(owned) == 1);
	}

	static FieldInfo Field(string name)
	{
		return typeof(StatsTracker).GetField(name);
	}

	/// <summary>
	/// Adds one to the total of a stat or of a destroyed enemy's tag; enemies also count toward the
	/// awards for this launch.
	/// </summary>
	public void RecordStat(string stat)
	{
		string total;
		if (!statTotals.TryGetValue(stat, out total))
			return;

		FieldInfo field = Field(total);
		field.SetValue(this, (int)field.GetValue(this) + 1);

		if (stat == "FighterLaunched" || stat == "FighterLost" || stat == "FighterRecovered" || stat == "Laser" || stat == "Bomb")
			return;

		awardOneLevelTargets++;
		if (awardOneLevelTargets >= awardOneTargetGoal)
			GrantAward(1);

		if (stat == "Engine" || stat == "EngineWithShield")
		{
			awardTwoEngines++;
			if (awardTwoEngines >= awardTwoEngineGoal)
				GrantAward(2);
		}
	}

	public void RecordScore(int score)
	{
		if (score > topScore)
		{
			topScore = score;
			PlayerPrefs.SetInt("topScore", topScore);
		}
	}

	/// <summary>
	/// Saves every total at the end of a run.
	/// </summary>
	public void RegisterRunEnd()
	{
		foreach (string total in statTotals.Values)
			PlayerPrefs.SetInt(total, (int)Field(total).GetValue(this));
	}

	public bool CheckAnyAward()
	{
		foreach (string owned in ownedNames)
		{
			if ((bool)Field(owned).GetValue(this))
				return true;
		}
		return false;
	}

	public void CheckAwardNine()
	{
		if (awardNinePausedCounter >= awardNinePauseGoal)
			GrantAward(9);
	}

	/// <summary>
	/// Award seven is for winning the last level of the campaign, which opens new game+.
	/// </summary>
	public void CheckAwardSeven()
	{
		if (GameController.instance.currentLevel == LevelController.instance.LastLevel() && LevelController.instance.levelWin)
			GrantAward(7);
	}

	/// <summary>
	/// Each award is granted once: saved, then announced in game.
	/// </summary>
	void GrantAward(int number)
	{
		FieldInfo owned = Field(ownedNames[number - 1]);
		if ((bool)owned.GetValue(this))
			return;

		owned.SetValue(this, true);
		PlayerPrefs.SetInt(owned.Name, 1);
		LevelController.instance.uiManager.AnnounceAward((Award)Field("award" + number).GetValue(this));
	}
}
