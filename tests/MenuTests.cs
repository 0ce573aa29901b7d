/*
 * Drives the menus as a player would through the Play base class: each test begins on its own
 * empty save, and Saved writes one pref, restarts on that save and skips to the menu so the value
 * is read at startup. Commands go to Host through Do, which fails the test on any refused command.
 * The returned screen text is checked as is or through Buttons, which reads its first line. Static
 * controller instances, PlayerPrefs and the collected log are read between commands.
 */
using UnityEngine;
using Xunit;

/// <summary>Start up, level select and new game+, settings, the pilot manual, erasing and the menu's helpers.</summary>
public class MenuTests : Play
{
	[Fact]
	public void StartUpSkipsToTheMenuWhoseButtonsFollowProgress()
	{
		string menu = Menu();
		Assert.Contains("scene loaded: Action", log);
		Assert.Contains("Version: version 1.0", menu);
		Assert.Contains("selected: NewGame", menu);
		Assert.Contains("NewGame", Buttons(menu));
		foreach (string hidden in new[] {"LevelSelect", "Stats", "Awards", "NewGamePlus"})
			Assert.DoesNotContain(hidden, Buttons(menu));
		Assert.True(MusicController.instance.mixTrack.isPlaying);

		Saved("highestLevel", 2);
		// Saved discards the screen that Menu returned, so the screen is read again to see
		// LevelSelect appear once highestLevel is 2.
		Assert.Contains("LevelSelect", Buttons(Host.Show()));
		NoErrors();
	}

	[Fact]
	public void WithoutKeysTheSplashAndIntroRunOutToTheMenu()
	{
		// 4.5 seconds is 270 frames and the music has not started yet; 12 more seconds (720
		// frames) reach the menu with no key pressed.
		Seconds(4.5f);
		Assert.Contains("scene loaded: Action", log);
		Assert.False(MusicController.instance.mixTrack.isPlaying);
		string menu = Seconds(12f);
		Assert.Contains("selected: NewGame", menu);
		Assert.True(MusicController.instance.mixTrack.isPlaying);
	}

	[Fact]
	public void LevelSelectShowsOnlyUnlockedLevelsAndUnlockAllOpensThemAll()
	{
		Saved("highestLevel", 5);
		var map = Buttons(Do("click LevelSelect", "frames 40"));
		Assert.Contains("Level5", map);
		Assert.DoesNotContain("Level6", map);
		// The toggle is absent without awardSevenOwned; a later test sets that pref and clicks the
		// toggle.
		Assert.DoesNotContain("NGPlusToggle", map);

		Do("click UnlockAll", "frames 2");
		Menu();
		Assert.Equal(30, Game.highestLevel);
		Assert.Contains("Level30", Buttons(Do("click LevelSelect", "frames 40")));
		NoErrors();
	}

	[Fact]
	public void NewGamePlusOpensWithAwardSevenAndNumbersLevelsFortyUp()
	{
		Saved("awardSevenOwned", 1);
		Assert.Contains("NewGamePlus", Buttons(Host.Show()));
		Do("click NewGamePlus", "frames 70", "press Escape", "frames 10", "click S2Wave4", "frames 40");
		// In this mode 40 is added to the level number, just as Level1 gives 41 in the toggle test
		// below.
		Assert.Equal(50, Game.currentLevel);
		Assert.Contains("Wave: 2 - 4", Host.Show());
		Assert.Equal(70, Level.levelLength);
		Do("click Launch", "frames 70", "click DebugWin", "frames 150");
		// DebugWin wins level 50, and the save then records 51 as the highest level.
		Assert.Equal(51, PlayerPrefs.GetInt("highestLevel"));
		NoErrors();
	}

	[Fact]
	public void TheNewGamePlusToggleOnTheSolarMapSwitchesTheMode()
	{
		PlayerPrefs.SetInt("highestLevel", 3);
		Saved("awardSevenOwned", 1);
		Do("click LevelSelect", "frames 40", "click NGPlusToggle", "frames 2");
		Assert.True(Game.newGamePlus);
		var map = Buttons(Host.Show());
		Assert.Contains("Level1", map);
		// Even with highestLevel 3 on file, only Level1 is offered once the mode is on.
		Assert.DoesNotContain("Level2", map);
		Do("click Level1", "frames 40");
		Assert.Equal(41, Game.currentLevel);
	}

	[Fact]
	public void PausePanelSavesVolumesAndResolutionAndQuitsToTheMenu()
	{
		Menu();
		NewGameLaunch();
		Do("click Pause");
		Assert.True(Game.paused);
		float y = Level.player.transform.position.y;
		Seconds(1f);
		// While paused, the player's height stays exactly the same across 60 frames.
		Assert.Equal(y, Level.player.transform.position.y);

		Do("slider PauseMusicVolume 0.4", "slider PauseMasterVolume 0.7", "click FullscreenOn", "slider ResSlider 5", "click AcceptSettings");
		Assert.False(Game.paused);
		Assert.Contains("screen: 1920 x 1080 fullscreen", Host.Show());
		Assert.True(Game.fullscreen);
		Assert.True(Level.uiManager.rightPanel2.activeSelf);

		Do("click Pause", "click QuitToMenu", "frames 40");
		Assert.False(Game.gameActive);
		Assert.False(Game.paused);
		Assert.Contains("NewGame", Buttons(Host.Show()));

		Restart();
		string menu = Menu();
		// After the restart the values come back from the save: music 0.4 to three decimals,
		// master 0.7 and the screen mode.
		Assert.Equal(0.4f, Game.musicVolume, 3);
		Assert.Contains("volume 0.7", menu);
		Assert.Contains("1920 x 1080 fullscreen", menu);
		NoErrors();
	}

	[Fact]
	public void MenuOptionsMuteAndWindowedResolutionAreBackAtTheNextStart()
	{
		Menu();
		Do("click Mute", "click Options", "slider WindowedRes 5", "click AcceptOptions");
		Assert.Equal(0f, AudioListener.volume);

		Restart();
		string menu = Menu();
		Assert.Contains("screen: 750 x 1280 windowed, volume 0", menu);
		Assert.Contains("UnMute", Buttons(menu));
		// Buttons is a list of exact names, so this checks that no entry is Mute itself, while
		// UnMute is still allowed.
		Assert.DoesNotContain("Mute", Buttons(menu));

		Do("click Options", "frames 1");
		Assert.Contains("SoundOff (not interactable)", Buttons(Host.Show()));
		Do("slider MasterVolume 0.5", "click SoundOn", "frames 1");
		Assert.False(Game.muted);
		Assert.Equal(0.5f, AudioListener.volume);
		NoErrors();
	}

	[Fact]
	public void PilotManualUnlocksPagesByHighestLevelAndEscapeClosesIt()
	{
		Saved("highestLevel", 8);
		Do("click PilotManual", "frames 2");
		HelpPanel help = Scene<HelpPanel>("PilotManual");
		Assert.True(help.tocPage.activeSelf);
		Assert.True(help.iconShieldGen.activeSelf);
		Assert.False(help.iconDockedTurret.activeSelf);
		Assert.True(help.pg4NextButton.activeSelf);
		Assert.False(help.radarButton.activeSelf);
		Do("click Page4", "frames 2");
		Assert.True(help.page4.activeSelf);
		Assert.Equal("Pg4Next", Selected());

		Do("press Escape", "frames 2");
		Assert.False(help.gameObject.activeSelf);
		Assert.Contains("NewGame", Buttons(Host.Show()));
		NoErrors();
	}

	[Fact]
	public void EscapeInTheManualOpenedFromThePausePanelClosesTheManualFirst()
	{
		Menu();
		NewGameLaunch();
		// Escape in the manual opened from pause returns to the pause panel, whose Resume is still
		// listed; only a second Escape unpauses.
		Assert.Contains("Resume", Buttons(Do("click Pause", "click PauseManual", "press Escape")));
		Assert.False(Scene<HelpPanel>("PilotManual").gameObject.activeSelf);
		Do("press Escape");
		Assert.False(Game.paused);
	}

	[Fact]
	public void EraseDataCancelsOrWipesEverySaveAndReloads()
	{
		Saved("highestLevel", 9);
		Do("click EraseData", "click EraseCancel");
		Assert.Equal("EraseData", Selected());
		Assert.Equal(9, PlayerPrefs.GetInt("highestLevel"));

		Do("click EraseData", "click EraseConfirm", "frames 2");
		Menu();
		Assert.Equal(1, Game.highestLevel);
		Assert.False(PlayerPrefs.HasKey("highestLevel"));
		NoErrors();
	}

	[Fact]
	public void MapTagsFollowTheMouseWebLinkOpensItsAddressAndQuitEndsTheProgram()
	{
		Menu();
		Do("click NewGame", "frames 70", "press Escape", "frames 2", "hover S2Wave1", "frames 2");
		SectorMapManager sector = Scene<SectorMapManager>("Sector2Map");
		Assert.Contains("mouseover", log);
		// Hovering S2Wave1 puts its info line in the extended state; hovering another wave sends
		// it back to idle.
		Assert.True(sector.wave1Info.infoLine.GetCurrentAnimatorStateInfo(0).IsName("extended"));
		Do("hover S2Wave4", "frames 2");
		Assert.True(sector.wave1Info.infoLine.GetCurrentAnimatorStateInfo(0).IsName("idle"));

		Do("click WebLink");
		Assert.Contains(log, line => line.StartsWith("open url: http"));
		Do("click Quit");
		Assert.True(Host.Done);
	}
}
