using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The engine stand-in is one global world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game the way the program does: Host.Start on a fresh save, typed commands, the screen
/// as text.
/// </summary>
public abstract class Play : IDisposable
{
	readonly string save = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N") + ".prefs");
	protected readonly List<string> log = new List<string>();

	protected static GameController Game { get { return GameController.instance; } }
	protected static LevelController Level { get { return LevelController.instance; } }
	protected static StatsTracker Stats { get { return StatsTracker.instance; } }

	protected Play()
	{
		Restart();
	}

	/// <summary>Starts the program again on the same save.</summary>
	protected void Restart()
	{
		Loop.log = log.Add;
		Host.Start(save);
	}

	/// <summary>Runs the commands, each of which must be taken; returns the screen afterwards.</summary>
	protected string Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			string said = Host.Run(command);
			Assert.True(said == null, command + ": " + said);
		}
		return Host.Show();
	}

	/// <summary>The active buttons of a screen.</summary>
	protected static List<string> Buttons(string screen)
	{
		string first = screen.Split('\n')[0].Trim();
		return new List<string>(first.Substring("buttons: ".Length).Split(", "));
	}

	/// <summary>A component of the scene object of that name, active or not.</summary>
	protected static T Scene<T>(string name) where T : Component
	{
		return Loop.Objects().Find(go => go.name == name && go.GetComponent<T>() != null).GetComponent<T>();
	}

	protected static string Selected()
	{
		GameObject selected = EventSystem.current.currentSelectedGameObject;
		return selected == null ? null : selected.name;
	}

	protected string Seconds(float seconds)
	{
		return Do("frames " + Mathf.RoundToInt(seconds * 60));
	}

	/// <summary>Escape skips the splash scene, the menu's splash and the intro.</summary>
	protected string Menu()
	{
		return Do("frames 10", "press Escape", "frames 10", "press Escape", "frames 20", "press Escape", "frames 40");
	}

	/// <summary>From the menu: the new game's mission, its briefing cut short, its wave, launch.</summary>
	protected string NewGameLaunch()
	{
		Do("click NewGame", "frames 70", "press Escape", "frames 10", "click S2Wave4", "frames 40");
		return Do("click Launch", "frames 70");
	}

	/// <summary>From the menu: a level picked on the solar map.</summary>
	protected string SelectLevel(int level)
	{
		return Do("click LevelSelect", "frames 40", "click Level" + level, "frames 40");
	}

	protected void Saved(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		Restart();
		Menu();
	}

	protected void NoErrors()
	{
		Assert.DoesNotContain(log, line => line.StartsWith("exception") || line.Contains("couldn't"));
	}

	public void Dispose()
	{
		File.Delete(save);
	}
}
