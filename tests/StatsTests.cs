/*
 * Checks the lifetime statistics and the awards: totals gathered over runs, the top score kept at
 * the tally, awards earned in play or by direct calls to Stats, their saving in PlayerPrefs, and
 * how the menu panels list them. Each test starts at the menu. A test calls Restart and then Menu
 * again to check that saved values come back after a restart. Goals are reached either by play, by
 * calling Stats methods directly, or by writing award keys into PlayerPrefs beforehand.
 */
using UnityEngine;
using Xunit;

/// <summary>Lifetime stats and the awards.</summary>
public class StatsTests : Play
{
	public StatsTests()
	{
		Menu();
	}

	[Fact]
	public void StatsListTheTotalsOfTheRunsFlownAndAreBackAfterARestart()
	{
		NewGameLaunch();
		// Two seconds of laser fire, then a quit, so shots are counted without losing a fighter.
		Do("hold Fire1", "frames 120", "release Fire1", "click Pause", "click QuitToMenu", "frames 40");
		int shots = Stats.shotsFired;
		Assert.True(shots > 0);

		Restart();
		string menu = Menu();
		Assert.Contains("Stats", Buttons(menu));
		string panel = Do("click Stats", "frames 2");
		Assert.Contains("StatLabel: top score", panel);
		Assert.Contains("StatLabel: fighters launched", panel);
		// The panel after the restart shows the same shot total that was counted before it.
		Assert.Contains("StatScore: " + shots, panel);
		// No fighter was lost in that run, and that row is absent.
		Assert.DoesNotContain("StatLabel: fighters lost", panel);

		// Clicking Stats again must not add a second set of rows.
		Do("click Stats", "frames 2");
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(Host.Show(), "StatLabel: top score"));
		NoErrors();
	}

	[Fact]
	public void TheTallyKeepsTheTopScore()
	{
		NewGameLaunch();
		Level.levelScore = 500;
		Do("click DebugWin", "frames 150", "hold Escape", "frames 30", "release Escape");
		// The top score is 500 plus 70 distance bonuses, and a later RecordScore of 10 must not
		// lower it.
		Assert.Equal(500 + 70 * Game.distanceBonus, Stats.topScore);
		Assert.Equal(Stats.topScore, PlayerPrefs.GetInt("topScore"));
		Stats.RecordScore(10);
		Assert.Equal(500 + 70 * Game.distanceBonus, Stats.topScore);
	}

	[Fact]
	public void AnAwardEarnedInGameIsAnnouncedSavedAndListedInTheAwardsPanel()
	{
		NewGameLaunch();
		Do("click Pause");
		// Paused for one second past the goal.
		Seconds(StatsTracker.awardNinePauseGoal + 1f);
		string announced = Do("press Escape", "frames 2");
		Assert.True(Stats.awardNineOwned);
		Assert.Contains("AwardName: coffee break", announced);

		Do("click Pause", "click QuitToMenu", "frames 40");
		Restart();
		string menu = Menu();
		Assert.True(Stats.awardNineOwned);
		Assert.Contains("Awards", Buttons(menu));
		string panel = Do("click Awards", "frames 2");
		Assert.Contains("coffee break", panel);
		Assert.Contains("AwardTitle: coffee break", panel);
		// Opening the panel selects an award item.
		Assert.StartsWith("AwardItem", Selected());
		NoErrors();
	}

	[Fact]
	public void ALaterAwardOfTheListIsSelectedByNumberAndTheListScrollsToIt()
	{
		// Awards two, seven and nine are written straight into PlayerPrefs, and ten through Saved.
		foreach (string award in new[] {"Two", "Seven", "Nine"})
			PlayerPrefs.SetInt("award" + award + "Owned", 1);
		Saved("awardTenOwned", 1);
		// The list opens at scroll 1, and selecting item 4 moves it to 0.47.
		Assert.Contains("scroll AwardsScroll: 1", Do("click Awards", "frames 2"));
		string panel = Do("click AwardItem(Clone) 4", "frames 70");
		Assert.Contains("AwardTitle: award ten", panel);
		Assert.Contains("scroll AwardsScroll: 0.47", panel);
	}

	[Fact]
	public void ShortPausesEarnNoAwardNine()
	{
		NewGameLaunch();
		Do("click Pause");
		// Five seconds short of the goal, so no key is written.
		Seconds(StatsTracker.awardNinePauseGoal - 5f);
		Do("press Escape", "frames 2");
		Assert.False(Stats.awardNineOwned);
		Assert.False(PlayerPrefs.HasKey("awardNineOwned"));
	}

	[Fact]
	public void AwardOneNeedsItsTargetsInOneLaunchAndIsGrantedOnce()
	{
		NewGameLaunch();
		// One short of the goal within the first launch.
		for (int i = 1; i < StatsTracker.awardOneTargetGoal; i++)
			Stats.RecordStat("Cannon");
		Assert.False(Stats.awardOneOwned);
		// A new launch restarts the per-launch count, so the sensor alone does not complete it.
		Level.player.RegisterStartAction();
		Stats.RecordStat("Sensor");
		Assert.False(Stats.awardOneOwned);

		// goal − 1 cannons plus the earlier sensor reach the goal within the second launch.
		for (int i = 1; i < StatsTracker.awardOneTargetGoal; i++)
			Stats.RecordStat("Cannon");
		Assert.True(Stats.awardOneOwned);
		// The lifetime totals keep both launches: 2 × goal − 1.
		Assert.Equal(2 * StatsTracker.awardOneTargetGoal - 1, Stats.cannons + Stats.sensors);
		Do("frames 200");
		// Once granted, a further target must not announce the award again.
		Level.uiManager.awardName.text = "";
		Stats.RecordStat("Cannon");
		Assert.Equal("", Level.uiManager.awardName.text);
	}

	[Fact]
	public void BombsDestroyEnginesAndDockedTurretsForTheStatsAndTwoEnginesEarnAwardTwo()
	{
		NewGameLaunch();
		Engine engine = Level.motherShip.GetComponentInChildren<Engine>();
		// The bomb stands where it is dropped and goes off there.
		Level.bombBaseSpeed = -Level.player.speedV;
		Object.Instantiate(Level.player.lightningBomb, engine.transform.position, Quaternion.identity);
		// Waiting bombLifetime plus 0.3 seconds lets the bomb go off.
		Seconds(Level.bombLifetime + 0.3f);
		Assert.True(engine.destroyed);
		Assert.Equal(1, Level.motherShip.shipEngineCount);
		Assert.Equal(1, Stats.engines);
		Assert.False(Stats.awardTwoOwned);

		DockedTurret docked = Scene<DockedTurret>("DockedTurret");
		Object.Instantiate(Level.player.lightningBomb, docked.transform.position, Quaternion.identity);
		Seconds(Level.bombLifetime + 0.3f);
		Assert.True(docked.destroyed);
		Assert.Equal(1, Stats.dockedTurrets);

		// A shielded engine recorded after the first engine makes two, which earns award two and
		// saves it.
		Stats.RecordStat("EngineWithShield");
		Assert.True(Stats.awardTwoOwned);
		Assert.Equal(1, PlayerPrefs.GetInt("awardTwoOwned"));
		NoErrors();
	}
}
