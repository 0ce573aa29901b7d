// The host's part that the console program and the tests share: start the game, run one typed
// command, print the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
	static bool quit;

	/// <summary>True after `quit` or once the game has asked to quit.</summary>
	public static bool Done
	{
		get { return quit || Loop.quitRequested; }
	}

	/// <summary>Saves go to savePath; the game starts at the splash.</summary>
	public static void Start(string savePath)
	{
		quit = false;
		PlayerPrefs.Open(savePath);
		Loop.Reset();
		Loop.quitRequested = false;
		Scenes.Install();
		Loop.LoadScene("Splash");
	}

	/// <summary>
	/// Runs one command line; returns what it has to say (null when nothing). `press` is a tap: one
	/// frame held, one frame released. Blank lines and lines starting with # are skipped.
	/// </summary>
	public static string Run(string command)
	{
		string[] w = command.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#"))
			return null;
		try
		{
			switch (w[0] + "/" + w.Length)
			{
				case "frames/2": Loop.Run(int.Parse(w[1])); return null;
				case "press/2": Key(w[1], true); Loop.Step(); Key(w[1], false); Loop.Step(); return null;
				case "hold/2": Key(w[1], true); return null;
				case "release/2": Key(w[1], false); return null;
				case "axis/3": Input.SetAxis(w[1], Number(w[2])); return null;
				case "click/2": return Click(w[1]) ? null : "no button " + w[1];
				case "click/3": return Click(w[1], int.Parse(w[2])) ? null : "no button " + w[1] + " " + w[2];
				case "slider/3": return Slide(w[1], Number(w[2]));
				case "touch/4": return Touching(w[1], Number(w[2]), Number(w[3]));
				case "hover/2": return Hover(w[1]);
				case "show/1": return Show();
				case "quit/1": quit = true; return null;
			}
			return "unknown command: " + command.Trim();
		}
		catch (Exception e)
		{
			return "error in '" + command.Trim() + "': " + (e.InnerException ?? e).Message;
		}
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static void Key(string name, bool held)
	{
		if (name == "Fire1" || name == "Fire2" || name == "Fire3" || name == "Pause")
			Input.SetButton(name, held);
		else
			Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), name), held);
	}

	/// <summary>
	/// Clicks the nth (from 1) active, enabled, interactable button of that name: like a pointer
	/// click it selects the button, then invokes its onClick.
	/// </summary>
	public static bool Click(string name, int nth = 1)
	{
		foreach (GameObject go in Loop.Objects())
		{
			Button button = go.GetComponent<Button>();
			if (go.name != name || button == null || !button.isActiveAndEnabled || !button.interactable || --nth > 0)
				continue;
			if (EventSystem.current != null)
				EventSystem.current.SetSelectedGameObject(go);
			button.onClick.Invoke();
			return true;
		}
		return false;
	}

	static string Slide(string name, float value)
	{
		foreach (GameObject go in Loop.Objects())
		{
			Slider slider = go.GetComponent<Slider>();
			if (go.name != name || !go.activeInHierarchy || slider == null || !slider.interactable)
				continue;
			slider.value = value;
			slider.onValueChanged.Invoke(slider.value);
			return null;
		}
		return "no slider " + name;
	}

	/// <summary>The touch stays as set until the next touch command; Began also presses the grid.</summary>
	static string Touching(string phase, float dx, float dy)
	{
		TouchPhase touchPhase = (TouchPhase)Enum.Parse(typeof(TouchPhase), phase);
		Input.SetTouches(new Touch { phase = touchPhase, deltaPosition = new Vector2(dx, dy) });
		if (touchPhase == TouchPhase.Began && !Click("MovementGrid"))
			return "no button MovementGrid";
		return null;
	}

	static GameObject hovered;

	/// <summary>The mouse moves onto that object, leaving the one it was over.</summary>
	static string Hover(string name)
	{
		GameObject go = Loop.Find(name);
		if (go == null)
			return "no object " + name;
		if (hovered != null && hovered != go)
			SendMouse(hovered, "OnMouseExit");
		hovered = go;
		SendMouse(go, "OnMouseOver");
		return null;
	}

	static void SendMouse(GameObject go, string message)
	{
		foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
		{
			for (Type type = script.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method != null)
				{
					method.Invoke(script, null);
					break;
				}
			}
		}
	}

	/// <summary>
	/// The screen as text: active, enabled buttons (marked when not interactable), active non-empty
	/// texts as "Name: text", active sliders, active scroll views' vertical positions, the selected
	/// object, the screen, the listener volume and the music playing.
	/// </summary>
	public static string Show()
	{
		List<string> buttons = new List<string>(), music = new List<string>();
		StringBuilder lines = new StringBuilder();
		foreach (GameObject go in Loop.Objects())
		{
			if (!go.activeInHierarchy)
				continue;
			Button button = go.GetComponent<Button>();
			if (button != null && button.enabled)
				buttons.Add(button.interactable ? go.name : go.name + " (not interactable)");
			foreach (Text text in go.GetComponents<Text>())
			{
				if (text.enabled && !string.IsNullOrEmpty(text.text))
					lines.AppendLine(go.name + ": " + string.Join(" ", text.text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)));
			}
			AudioSource track = go.GetComponent<AudioSource>();
			if (track != null && track.loop && track.isPlaying)
				music.Add(go.name);
			Slider slider = go.GetComponent<Slider>();
			if (slider != null)
				lines.AppendLine("slider " + go.name + ": " + Format(slider.value));
			ScrollRect scroll = go.GetComponent<ScrollRect>();
			if (scroll != null)
				lines.AppendLine("scroll " + go.name + ": " + Format(scroll.verticalNormalizedPosition));
		}
		GameObject selected = EventSystem.current == null ? null : EventSystem.current.currentSelectedGameObject;
		return "buttons: " + string.Join(", ", buttons) + Environment.NewLine + lines
			+ "selected: " + (selected == null ? "none" : selected.name) + Environment.NewLine
			+ "screen: " + Screen.width + " x " + Screen.height + (Screen.fullScreen ? " fullscreen" : " windowed")
			+ ", volume " + Format(AudioListener.volume) + Environment.NewLine
			+ "music: " + (music.Count == 0 ? "none" : string.Join(", ", music));
	}

	static string Format(float value)
	{
		return value.ToString("0.##", CultureInfo.InvariantCulture);
	}
}
