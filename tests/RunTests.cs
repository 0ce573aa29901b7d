/*
 * Drives the game through scripted input and checks the state it reaches, from the new-game
 * briefing through launches, lost and recovered fighters, the level win and tally, the last level,
 * the boss, upgrades, the HUD, touch steering and the debug panel. Each test starts at the menu
 * and feeds command strings (clicks, presses, held keys, axis values, touches and frame counts) to
 * Do or Seconds. It then asserts on the returned screen text, on the static Level, Game and Stats
 * state, and on scene objects. Tests that need a later level store highestLevel with Saved before
 * SelectLevel. Others set fields such as playerLives, levelScore or shotsFired directly to force
 * an outcome quickly.
 */
using UnityEngine;
using Xunit;

/// <summary>A new game to launch, flying and fighting, the end of a run, winning, the boss, upgrades, HUD, touch and the debug panel.</summary>
public class RunTests : Play
{
	/// <summary>
	/// xUnit builds a new instance for every test, so each one begins at the menu that Menu brings
	/// up.
	/// </summary>
	public RunTests()
	{
		Menu();
	}

	[Fact]
	public void NewGameBriefsTheMissionAndLaunchesFromItsWave()
	{
		// Seventy frames after NewGame the briefing speech is showing and the map has already
		// selected the mission's wave.
		string map = Do("click NewGame", "frames 70");
		Assert.Contains("Speech10: ", map);
		Assert.Equal("S2Wave4", Selected());
		// Escape closes the briefing, after which the wave's info line should sit in its extended
		// animator state.
		Do("press Escape", "frames 2");
		Assert.True(Scene<SectorMapManager>("Sector2Map").wave4Info.infoLine.GetCurrentAnimatorStateInfo(0).IsName("extended"));

		string launch = Do("click S2Wave4", "frames 40");
		Assert.Contains("Fighters: 6", launch);
		Assert.Contains("Wave: 2 - 4", launch);
		Assert.Contains("TimeRemain: 70 mf", launch);
		Assert.Matches(@"TargetsRemain: \d+ / \d+", launch);

		// Launching counts one fighter in the lifetime stats and makes both the level and the ship
		// active.
		Do("click Launch", "frames 70");
		Assert.True(Level.levelActive);
		Assert.True(Level.player.shipActive);
		Assert.Equal(1, Stats.fightersLaunched);
		NoErrors();
	}

	[Fact]
	public void ASectorMapReopenedForAnEarlierWaveHidesTheLaterOnes()
	{
		// With highestLevel stored as 12, level 11 can be picked, won at once with DebugWin and
		// followed to the map, where wave 6 is then open.
		Saved("highestLevel", 12);
		SelectLevel(11);
		Do("click Launch", "frames 70", "click DebugWin", "frames 150", "hold Escape", "frames 30", "release Escape", "click NextMission", "frames 70");
		Assert.Contains("S2Wave6", Buttons(Host.Show()));
		Do("press Escape", "click S2Wave6", "frames 40", "click Launch", "frames 70", "click Pause", "click QuitToMenu", "frames 40");

		// A new game reopens the map at its own wave 4, and the waves reached earlier stay hidden
		// even though highestLevel is higher.
		var map = Buttons(Do("click NewGame", "frames 70"));
		Assert.Contains("S2Wave4", map);
		Assert.DoesNotContain("S2Wave5", map);
		Assert.DoesNotContain("S2Wave6", map);
		NoErrors();
	}

	[Fact]
	public void FlyingAndFiringShootsPartsOffForScore()
	{
		NewGameLaunch();
		float x = Level.player.transform.position.x;
		// Thirty frames at full right axis must carry the ship more than one unit to the right.
		Do("axis Horizontal 1", "frames 30", "axis Horizontal 0");
		Assert.True(Level.player.transform.position.x > x + 1f);
		// Fire2 drops a bomb, and two frames are enough for it to be counted.
		Do("axis Horizontal -1", "frames 30", "axis Horizontal 0", "press Fire2", "frames 2");
		Assert.Equal(1, Level.bombsFired);

		int targets = Level.TargetsRemaining();
		// Holding Vertical up for 240 frames throttles up while the held laser sweeps the mother
		// ship's parts.
		Do("axis Vertical 1", "hold Fire1", "frames 240", "release Fire1", "axis Vertical 0");
		Assert.True(Level.shotsFired > 0);
		Assert.True(Level.levelScore > 0);
		Assert.True(Level.TargetsRemaining() < targets);
		// Speed must exceed the base by more than 10 percent, which shows the throttle took
		// effect.
		Assert.True(Level.player.speedV > Level.baseSpeedV * 1.1f);
		// The HUD line must agree with the count that Level reports.
		Assert.Contains("targets: " + Level.TargetsRemaining(), Host.Show());

		NoErrors();
	}

	[Fact]
	public void FlyingStraightOnWithoutFiringLosesTheFighterAndTheNextLaunches()
	{
		NewGameLaunch();
		// Twenty seconds straight on without firing loses the fighter, so lives drop from 6 to 5
		// and the launch panel offers the next one.
		string after = Seconds(20f);
		Assert.Equal(5, Level.playerLives);
		Assert.Equal(1, Stats.fightersLost);
		Assert.False(Level.levelActive);
		Assert.Contains("Fighters: 5", after);
		Assert.Contains("Launch", Buttons(after));
		NoErrors();
	}

	[Fact]
	public void RecoveringTheFighterAtTheLevelEndKeepsItsLife()
	{
		NewGameLaunch();
		Do("click GodMode");
		// GodMode keeps the ship alive, and placing it two units short of levelLength lets it
		// reach the end within 1.5 seconds, where it is recovered and lives stay at 6.
		Level.player.transform.position = new Vector3(0f, Level.levelLength - 2f, 0f);
		Seconds(1.5f);
		Assert.Equal(1, Stats.fightersRecovered);
		Assert.Equal(6, Level.playerLives);
		Assert.True(Scene<LaunchPanel>("LaunchPanel").gameObject.activeSelf);
	}

	[Fact]
	public void LosingTheLastFighterLosesTheGameAndTheMenuButtonReturns()
	{
		NewGameLaunch();
		// With one life left, the loss ends the game instead of offering another launch.
		Level.playerLives = 1;
		string over = Seconds(20f);
		Assert.DoesNotContain("WinMenu", Buttons(over));
		Assert.False(Game.gameActive);
		Assert.True(Scene<GameOverPanel>("GameOverPanel").lose);
		Assert.Equal("LoseMenu", Selected());

		// The lose panel's menu button hides the panel and returns to the main menu with NewGame.
		string menu = Do("click LoseMenu", "frames 40");
		Assert.False(Scene<GameOverPanel>("GameOverPanel").gameObject.activeSelf);
		Assert.Contains("NewGame", Buttons(menu));
		NoErrors();
	}

	[Fact]
	public void TheLevelIsWonOnlyWhenTheTargetsLeftAreWithinThePaddingAndNoEngineStands()
	{
		NewGameLaunch();
		MotherShip ship = Level.motherShip;
		// The three steps check both conditions: one component over the padding with no engine is
		// no win, the padding with one engine is no win, and the padding with no engine wins.
		ship.shipComponentCount = Level.targetPadding + 1;
		ship.shipEngineCount = 0;
		Seconds(0.1f);
		Assert.False(Level.levelWin);
		ship.shipComponentCount = Level.targetPadding;
		ship.shipEngineCount = 1;
		Seconds(0.1f);
		Assert.False(Level.levelWin);
		ship.shipEngineCount = 0;
		Seconds(0.1f);
		Assert.True(Level.levelWin);
		// When the component count equals the padding, the HUD shows 0 targets.
		Assert.Contains("targets: 0", Host.Show());
	}

	[Fact]
	public void TurretsFireOnlyAtAShipInRangeAndNotWhilePaused()
	{
		NewGameLaunch();
		Do("click GodMode");
		// Picks the child named exactly Turret among the mother ship's single turrets.
		SingleTurret turret = System.Array.Find(Level.motherShip.GetComponentsInChildren<SingleTurret>(), t => t.gameObject.name == "Turret");
		Seconds(0.5f);
		// At the start position the ship is out of the turret's range, so no cannon shot exists
		// after half a second.
		Assert.DoesNotContain(Loop.Objects(), go => go.name.StartsWith("CannonShot"));

		// One unit inside fireDistance straight below the turret puts the ship in range, and 60
		// paused frames must still produce no shot.
		Level.player.transform.position = turret.transform.position - new Vector3(0f, Level.fireDistance - 1f, 0f);
		Do("click Pause", "frames 60");
		Assert.DoesNotContain(Loop.Objects(), go => go.name.StartsWith("CannonShot"));
		Do("click Resume", "frames 3");
		GameObject shot = Loop.Objects().Find(go => go.name.StartsWith("CannonShot"));
		Assert.NotNull(shot);
		Vector3 toShip = Level.player.transform.position - turret.transform.position;
		// The negated up vector of the shot must point toward the ship: its dot product with the
		// turret-to-ship vector in the plane is positive.
		Assert.True(-shot.transform.up.x * toShip.x - shot.transform.up.y * toShip.y > 0f);
	}

	[Fact]
	public void AnAwakenedMineHoldsStillWhilePausedAndIsGoneOnceTheRunEnds()
	{
		NewGameLaunch();
		// Below the shield, within reach of the mine.
		Level.player.transform.position = new Vector3(0f, 31.5f, 0f);
		// Two frames give the mine time to wake before the pause.
		Do("frames 2", "click Pause");
		Transform mine = Loop.Find("MonkeyMine").transform;
		Vector3 position = mine.position;
		float angle = mine.eulerAngles.z;
		Seconds(1f);
		// Over a paused second, both the position and the z rotation must stay exactly unchanged.
		Assert.Equal(position, mine.position);
		Assert.Equal(angle, mine.eulerAngles.z);

		// The ship flies into the shield; the launch panel waits with the next one.
		string parked = Do("click Resume", "frames 600");
		// Once the run has ended, the mine is gone from the scene.
		Assert.Null(Loop.Find("MonkeyMine"));
		Assert.Contains("Fighters: 5", parked);
	}

	[Fact]
	public void ABombDroppedBeforeAPauseStillReachesItsTarget()
	{
		NewGameLaunch();
		// The bomb is dropped at frame 75, and a 120-frame pause while it falls must not stop it
		// from destroying the fuel tank.
		string after = Do("frames 75", "press Fire2", "frames 10", "click Pause", "frames 120", "click Resume", "frames 70");
		Assert.True(Scene<EnemyBombableObject>("FuelTank").destroyed);
		Assert.Contains("targets: 18", after);
	}

	[Fact]
	public void AnEnemyFighterHoldsStillWhilePausedAndOnceShotDownScoresOnceAndStops()
	{
		NewGameLaunch();
		// A fighter is cloned from the bay's fighter prefab at (5, 30).
		GameObject fighter = Object.Instantiate(Scene<DockedFighterBay>("FighterBay").fighter, new Vector3(5f, 30f, 0f), Quaternion.identity);
		Seconds(1.2f);
		// Paused for longer than its lifetime, it holds still and is still there.
		Do("click Pause", "frames 1");
		Vector3 paused = fighter.transform.position;
		Seconds(9f);
		Assert.Equal(paused, fighter.transform.position);
		Do("click Resume", "frames 1");
		// Unity's overloaded != treats a destroyed object as null, so this checks the fighter
		// survived nine paused seconds.
		Assert.True(fighter != null);
		// The second bolt lands on the spot where the first hit left the fighter, so a downed
		// fighter is hit twice but must be counted once.
		Shoot(fighter.transform.position);
		Vector3 hit = fighter.transform.position;
		Shoot(hit);
		Seconds(0.3f);
		// After the kill the wreck stays where it was hit.
		Assert.Equal(hit, fighter.transform.position);
		Assert.Equal(1, Stats.enemyFighters);
		// One kill is worth 30 points, and the second hit adds nothing.
		Assert.Equal(30, Level.levelScore);
	}

	[Fact]
	public void AMagnatorRingThatReachesTheShipLateInItsFlightSlowsItForTheWholeEffect()
	{
		NewGameLaunch();
		Do("click GodMode");
		GameObject prefab = Scene<Magnator>("Magnator").mag_ring;
		MagnatorRing ring = Object.Instantiate(prefab, Level.player.transform.position + new Vector3(0f, 30f, 0f), Quaternion.identity).GetComponent<MagnatorRing>();
		ring.Launch(0f);
		Seconds(2.5f);
		// After 2.5 seconds of flight the ring is moved onto the ship, so it reaches the ship late
		// in its flight.
		ring.transform.position = Level.player.transform.position;
		Seconds(1f);
		Do("click Pause");
		// The four-second pause must not count toward the effect.
		Seconds(4f);
		Do("click Resume");
		Seconds(1.8f);
		// The effect is still on at 1 + 1.8 = 2.8 seconds of unpaused time and off by 3.2, so the
		// full effect runs between those two times.
		Assert.Equal(1, Level.player.magnator);
		Seconds(0.4f);
		Assert.Equal(0, Level.player.magnator);
	}

	[Fact]
	public void AWonLevelTalliesTheScoreUnlocksTheNextAndLeadsToItsMission()
	{
		// Won by play in three launches; the padding spares the shielded sensor and the mount's turret.
		NewGameLaunch();
		// Lasers from three lanes, bombs on the fuel tank and the fighter bay; a missile ends it.
		Do("hold Fire1", "frames 60", "press Fire2", "axis Horizontal 1", "frames 34", "axis Horizontal 0", "frames 40",
			"axis Horizontal -1", "frames 68", "axis Horizontal 0", "frames 30", "press Fire2", "frames 150", "release Fire1",
			"click Launch", "frames 70");
		// Bombs on the tough cannon, the docked turret and the magnator, lasers through the shield; the mine ends it.
		Do("axis Horizontal -1", "frames 34", "axis Horizontal 0", "frames 66", "press Fire2", "axis Horizontal 1", "hold Fire1",
			"frames 54", "axis Horizontal 0", "frames 46", "press Fire2", "axis Horizontal -1", "frames 20", "axis Horizontal 0",
			"frames 62", "axis Horizontal 1", "axis Vertical -1", "frames 34", "axis Horizontal 0", "axis Vertical 0", "press Fire2",
			"frames 600", "release Fire1", "click Launch", "frames 70");
		// At full speed a bomb on the engine, slowing down one on both exhaust ports, at the slowest one on the shielded engine.
		Do("axis Vertical 1", "frames 249", "press Fire2", "axis Vertical -1", "axis Horizontal -1", "frames 27", "axis Horizontal 0",
			"frames 45", "axis Vertical 0", "frames 25", "press Fire2", "axis Vertical -1", "frames 100", "axis Vertical 0",
			"press Fire2", "frames 70");
		// The first two launches end in a loss, by the missile and then the mine, so 4 of the 6
		// lives are left.
		Assert.True(Level.levelWin);
		Assert.True(Level.allClear);
		Assert.False(Level.player.shipActive);
		Assert.Equal(4, Level.playerLives);
		// These are read before the tally so the expected score can be built from them.
		int levelScore = Level.levelScore, shots = Level.shotsFired, bombs = Level.bombsFired;

		// By 2.5 seconds into the tally the next level is unlocked, both in Game and in
		// PlayerPrefs.
		string tally = Seconds(2.5f);
		Assert.Equal(11, Game.highestLevel);
		Assert.Equal(11, PlayerPrefs.GetInt("highestLevel"));
		Do("hold Escape", "frames 30", "release Escape");
		// Expected total: the level score, plus 70 times distanceBonus, minus the cost of every
		// shot and bomb, minus fighterCost for each of the two fighters lost.
		int expected = levelScore + 70 * Game.distanceBonus - shots * Game.costPerShot - bombs * Game.costPerBomb - 2 * Game.fighterCost;
		Assert.Equal(expected, Game.score);
		Assert.True(Game.scoreLocked);
		Assert.Equal("NextMission", Selected());

		// NextMission opens the map with the following wave already selected.
		Do("click NextMission", "frames 70");
		Assert.Equal("S2Wave5", Selected());
		Do("click S2Wave5", "frames 40");
		// Wave 5 is level 11, the tallied score carries over, and lives are back to 6 for the new
		// level.
		Assert.Equal(11, Game.currentLevel);
		Assert.Equal(expected, Game.score);
		Assert.Equal(6, Level.playerLives);
		NoErrors();
	}

	[Fact]
	public void LostFightersAreRebuiltFromTheScoreAtTheTally()
	{
		NewGameLaunch();
		// Three lives are lost before the win.
		Level.playerLives = 3;
		Do("click DebugWin", "frames 150", "hold Escape", "frames 30", "release Escape", "frames 60");
		// The 140 distance bonus pays for one fighter of the three lost.
		Assert.Equal(4, Level.playerLives);
		// Taken together with the later tally, the numbers imply a rebuilt fighter costs 100: 140
		// − 100 = 40, and 40 + 118 + 142 − 200 = 100.
		Assert.Equal(40, Game.score);
		GameObject lowScore = Scene<LevelEndPanel>("LevelEndPanel").lowScoreText;
		// The low-score text shows when the score could not rebuild every lost fighter.
		Assert.True(lowScore.activeSelf);

		Do("click NextMission", "frames 70", "click S2Wave5", "frames 40", "click Launch", "frames 70");
		Level.levelScore = 118;
		Do("click DebugWin", "frames 150", "hold Escape", "frames 30", "release Escape", "frames 60");
		// 40, 118 and the 142 distance bonus pay for both fighters lost.
		Assert.Equal(6, Level.playerLives);
		Assert.Equal(100, Game.score);
		// It is hidden again once every lost fighter has been rebuilt.
		Assert.False(lowScore.activeSelf);

		// A score run below zero by shots builds none of the fighters lost.
		Do("click NextMission", "frames 70", "click S2Wave6", "frames 40", "click Launch", "frames 70");
		Level.playerLives = 3;
		// With 500 shots the tally gives 100 + 144 − 500 = −256, which pays for nothing, so three
		// lives remain.
		Level.shotsFired = 500;
		Do("click DebugWin", "frames 150", "hold Escape", "frames 30", "release Escape", "frames 60");
		Assert.Equal(3, Level.playerLives);
		Assert.Equal(100 + 144 - 500, Game.score);
	}

	[Fact]
	public void WinningTheLastLevelWinsTheGameWithAwardSeven()
	{
		// Level 30 is stored as reached so the last level can be selected.
		Saved("highestLevel", 30);
		SelectLevel(30);
		Do("click Launch", "frames 70", "click DebugWin", "frames 150", "hold Escape", "frames 30", "release Escape");
		Assert.Equal(30, Game.highestLevel);
		// After the last win, NextMission leads to the win panel with no lose button.
		Assert.DoesNotContain("LoseMenu", Buttons(Do("click NextMission", "frames 150")));
		// Host.Run reports the missing button instead of clicking it.
		Assert.Equal("no button LoseMenu", Host.Run("click LoseMenu"));
		Assert.True(Scene<GameOverPanel>("GameOverPanel").win);
		// Winning the game starts the win track, grants and saves award seven, selects WinMenu and
		// spawns fireworks.
		Assert.True(MusicController.instance.winTrack.isPlaying);
		Assert.True(Stats.awardSevenOwned);
		Assert.Equal(1, PlayerPrefs.GetInt("awardSevenOwned"));
		Assert.Equal("WinMenu", Selected());
		Assert.Contains(Loop.Objects(), go => go.GetComponent<Firework>() != null);
		NoErrors();
	}

	[Fact]
	public void TheBossOpensAfterItsGuardsAndFallsWithItsPowerSources()
	{
		// Level 6 carries the death cannon.
		Saved("highestLevel", 6);
		SelectLevel(6);
		Do("click Launch", "frames 70", "click GodMode");
		// GodMode and a spot off to the side keep the ship alive while the boss sequence plays.
		Level.player.transform.position = new Vector3(5f, 0f, 0f);
		MotherShip ship = Level.motherShip;
		Assert.True(ship.deathCannonExists);
		// Each guard is hit directly with a bolt.
		foreach (DeathCannonTurret guard in ship.GetComponentsInChildren<DeathCannonTurret>())
			Shoot(guard.transform.position);
		Seconds(0.5f);
		// With the guards gone, allClear is true, the boss track replaces the mix, and the camera
		// settles within half a unit of 3 below the cannon.
		Assert.True(Level.allClear);
		Assert.True(MusicController.instance.bossTrack.isPlaying);
		Assert.False(MusicController.instance.mixTrack.isPlaying);
		DeathCannon cannon = ship.GetComponentInChildren<DeathCannon>();
		Assert.True(Mathf.Abs(CameraFollower.instance.transform.position.y - (cannon.transform.position.y - 3)) < 0.5f);

		// Fifteen seconds later the pan is done, allClear is false again and the cannon stands
		// open.
		Seconds(15f);
		Assert.True(cannon.panCompleted);
		Assert.False(Level.allClear);
		Assert.True(cannon.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("deathcannon_open"));

		// Hitting every power source destroys the cannon and wins the level.
		foreach (DeathCannonPower power in ship.GetComponentsInChildren<DeathCannonPower>())
			Shoot(power.transform.position);
		Seconds(0.5f);
		Assert.False(ship.deathCannonExists);
		Assert.True(Level.levelWin);

		// The next mission's level plays the mix again.
		Do("frames 150", "hold Escape", "frames 30", "release Escape", "click NextMission", "frames 70", "press Escape", "click S2Wave1", "frames 40");
		// The next level asks for its upgrade first, and the screen line confirms the mix is
		// playing again.
		Assert.Contains("music: MixTrack", Do("click 7laser", "frames 40"));
		NoErrors();
	}

	[Fact]
	public void UpgradeLevelsOpenThePopupAndTheChoiceChangesTheShip()
	{
		Saved("highestLevel", 7);
		// Level 7 shows the upgrade popup in place of the launch panel.
		string popup = SelectLevel(7);
		Assert.Contains("7laser", Buttons(popup));
		Assert.DoesNotContain("Launch", Buttons(popup));
		// Choosing the laser stores the type and turns on only the laser part of the ship.
		string launch = Do("click 7laser", "frames 40");
		Assert.Contains("Launch", Buttons(launch));
		Assert.Equal("laser", Game.upgrade7type);
		Assert.True(Level.player.upgradeLasers.activeSelf);
		Assert.False(Level.player.upgradeThrusters.activeSelf);
		NoErrors();
	}

	[Fact]
	public void TheHudIsOnDuringARunAndTheRadarFromLevelTen()
	{
		Saved("highestLevel", 2);
		NewGameLaunch();
		Assert.True(Level.uiManager.throttleBar.activeSelf);
		Assert.True(Level.uiManager.pauseBtn.activeSelf);
		// On the new game's level the xadarPanel is on and targetText1 is off.
		Assert.True(Level.uiManager.xadarPanel.activeSelf);
		Assert.False(Level.uiManager.targetText1.gameObject.activeSelf);

		Do("click Pause", "click QuitToMenu", "frames 40");
		// Quitting to the menu hides the HUD.
		Assert.False(Level.uiManager.throttleBar.activeSelf);
		Assert.False(Level.uiManager.xadarPanel.activeSelf);
		// Level 1 gets the throttle bar but no xadarPanel, and it shows targetText1.
		SelectLevel(1);
		Do("click Launch", "frames 70");
		Assert.True(Level.uiManager.throttleBar.activeSelf);
		Assert.False(Level.uiManager.xadarPanel.activeSelf);
		Assert.True(Level.uiManager.targetText1.gameObject.activeSelf);
		NoErrors();
	}

	[Fact]
	public void TouchesOnTheGridSteerAndChangeSpeed()
	{
		NewGameLaunch();
		float x = Level.player.transform.position.x, speed = Level.player.speedV;
		// A sideways drag with a slight drift steers without a change of speed; an upward one speeds up.
		Do("touch Began 0 0", "frames 1", "touch Moved 10 2", "frames 1", "touch Stationary 0 0", "frames 20");
		Assert.True(Level.player.transform.position.x > x);
		// A drift of 2 against 10 sideways leaves speed exactly unchanged.
		Assert.Equal(speed, Level.player.speedV);
		Do("touch Moved 1 10", "frames 1");
		Assert.True(Level.player.speedV > speed);
		// After the touch ends, a Moved event with no new Began must not steer: ten Stationary
		// frames leave x unchanged to three places.
		Do("touch Ended 0 0", "frames 1", "touch Moved 10 0", "frames 1");
		float after = Level.player.transform.position.x;
		Do("touch Stationary 0 0", "frames 10");
		Assert.Equal(after, Level.player.transform.position.x, 3);
	}

	[Fact]
	public void TheDebugPanelGivesGodModeMaxLivesAndFullscreen()
	{
		// With resolution preference 3 stored, the fullscreen toggle must report 600 x 1024.
		Saved("resolution", 3);
		NewGameLaunch();
		Level.playerLives = 2;
		Do("click GodMode", "click MaxLives", "click FullscreenToggle");
		// GodMode sets hp to 50000, and MaxLives raises lives from 2 to 6.
		Assert.Equal(50000, Level.player.hp);
		Assert.Equal(6, Level.playerLives);
		Assert.Contains("screen: 600 x 1024 fullscreen", Host.Show());
	}

	[Fact]
	public void TheDebugButtonBringsThePanelBackWhileItClosesAndOnceClosed()
	{
		// The Debug button must bring the panel back after 10 frames of closing and after 60
		// frames, once fully closed.
		Assert.Contains("DebugWin", Buttons(Do("click DebugClose", "frames 10", "click Debug", "frames 60")));
		Assert.Contains("DebugWin", Buttons(Do("click DebugClose", "frames 60", "click Debug", "frames 60")));
		// In the frame the panel has just reached its closed state.
		Assert.Contains("DebugWin", Buttons(Do("click DebugClose", "frames 30", "click Debug", "frames 60")));
	}

	/// <summary>A laser bolt where the target is, as if it had just flown there.</summary>
	static void Shoot(Vector3 target)
	{
		// A bolt spawned on the target hits within the single step that Loop.Step runs.
		Object.Instantiate(Level.player.laserBolt, target, Quaternion.identity);
		Loop.Step();
	}
}
