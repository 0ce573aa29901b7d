// Stand-in for the Unity engine: Time, Input, Screen, Application, PlayerPrefs, Debug, audio, sprites, SceneManager.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine;

public static class Time
{
    public static float time { get; internal set; }
    /// <summary>
    /// Every frame lasts the fixed step, unlike Unity, where deltaTime follows the real frame time.
    /// </summary>
    public static float deltaTime => Loop.fixedStep;
    public static float fixedDeltaTime => Loop.fixedStep;
    public static int frameCount { get; internal set; }
}

public enum KeyCode
{
    None = 0, Escape = 27
}

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public struct Touch
{
    public TouchPhase phase { get; set; }
    public Vector2 position { get; set; }
    public Vector2 deltaPosition { get; set; }
}

// The host sets what is held; a key or button is "down" in the first frame it is held.
public static class Input
{
    static readonly HashSet<KeyCode> keys = new(), keysPrev = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
    static readonly HashSet<string> buttons = new(), buttonsPrev = new HashSet<string>(), buttonsDown = new HashSet<string>();
    static readonly HashSet<int> mouse = new();
    static readonly Dictionary<string, float> axes = new();
    static Touch[] touchList = new Touch[0];

    public static void SetKey(KeyCode key, bool held) { if (held) keys.Add(key); else keys.Remove(key); }
    public static void SetButton(string name, bool held) { if (held) buttons.Add(name); else buttons.Remove(name); }
    public static void SetAxis(string name, float value) => axes[name] = value;
    public static void SetMouseButton(int button, bool held) { if (held) mouse.Add(button); else mouse.Remove(button); }
    public static void SetTouches(params Touch[] touches) => touchList = touches ?? new Touch[0];

    public static bool GetKey(KeyCode key) => keys.Contains(key);
    public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    public static bool GetButton(string name) => buttons.Contains(name);
    public static bool GetButtonDown(string name) => buttonsDown.Contains(name);
    public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0f;
    /// <summary>
    /// Returns the set value as it stands, unlike Unity, where GetAxis smooths keyboard input and
    /// GetAxisRaw does not.
    /// </summary>
    public static float GetAxisRaw(string name) => GetAxis(name);
    public static bool GetMouseButton(int button) => mouse.Contains(button);
    public static int touchCount => touchList.Length;
    public static Touch[] touches => (Touch[])touchList.Clone();

    internal static void NewFrame()
    {
        Edges(keys, keysPrev, keysDown);
        Edges(buttons, buttonsPrev, buttonsDown);
    }

    static void Edges<T>(HashSet<T> now, HashSet<T> prev, HashSet<T> down)
    {
        down.Clear();
        foreach (var k in now) if (!prev.Contains(k)) down.Add(k);
        prev.Clear();
        prev.UnionWith(now);
    }

    internal static void Clear()
    {
        keys.Clear(); keysPrev.Clear(); keysDown.Clear(); buttons.Clear(); buttonsPrev.Clear(); buttonsDown.Clear();
        mouse.Clear(); axes.Clear();
        touchList = new Touch[0];
    }
}

public static class Screen
{
    public static int width { get; private set; } = 600;
    public static int height { get; private set; } = 1024;
    public static bool fullScreen { get; set; }

    public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; fullScreen = fullscreen; }

    internal static void Reset() => SetResolution(600, 1024, false);
}

// Scene loads are requested here and run by Loop.Step at the end of the frame.
public static class Application
{
    public static void LoadLevel(string name) { Loop.loadName = name; Loop.loadOp = null; }
    public static AsyncOperation LoadLevelAsync(string name) { Loop.loadName = name; return Loop.loadOp = new AsyncOperation(); }

    /// <summary>
    /// Only logs the address, and Quit below only sets a flag and logs, unlike Unity, which opens
    /// the address and closes the player.
    /// </summary>
    public static void OpenURL(string url) => Loop.log?.Invoke("open url: " + url);

    public static void Quit() { Loop.quitRequested = true; Loop.log?.Invoke("quit"); }
}

// Kept in a text file (key TAB type TAB value per line) that every Set and DeleteAll rewrites.
public static class PlayerPrefs
{
    static readonly Dictionary<string, (string type, string value)> data = new();
    static string path;

    public static void Open(string file)
    {
        path = file;
        data.Clear();
        if (!File.Exists(file)) return;
        foreach (var line in File.ReadAllLines(file))
        {
            var p = line.Split('\t');
            if (p.Length == 3) data[Regex.Unescape(p[0])] = (p[1], Regex.Unescape(p[2]));
        }
    }

    public static int GetInt(string key, int defaultValue = 0) =>
        data.TryGetValue(key, out var e) && e.type == "int" && int.TryParse(e.value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : defaultValue;
    public static float GetFloat(string key, float defaultValue = 0f) =>
        data.TryGetValue(key, out var e) && e.type == "float" && float.TryParse(e.value, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : defaultValue;

    public static void SetInt(string key, int value) => Put(key, "int", value.ToString(CultureInfo.InvariantCulture));
    public static void SetFloat(string key, float value) => Put(key, "float", value.ToString("R", CultureInfo.InvariantCulture));
    public static bool HasKey(string key) => data.ContainsKey(key);
    public static void DeleteAll() { data.Clear(); Save(); }

    static void Put(string key, string type, string value) { data[key] = (type, value); Save(); }

    public static void Save()
    {
        if (path == null) return;
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
        File.WriteAllLines(path, data.OrderBy(k => k.Key, StringComparer.Ordinal)
            .Select(k => Escape(k.Key) + "\t" + k.Value.type + "\t" + Escape(k.Value.value)));
    }

    static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

}

public static class Debug
{
    public static void Log(object message) => Loop.log?.Invoke(message?.ToString() ?? "Null");
}

public class AudioListener : Behaviour
{
    public static float volume { get; set; } = 1f;
}

// No sound: only the state scripts read back.
public class AudioSource : Behaviour
{
    public float volume = 1f;
    public bool loop;
    bool playing;
    public bool isPlaying => playing && isActiveAndEnabled;
    public void Play() { if (isActiveAndEnabled) playing = true; }
    public void Stop() => playing = false;
}

public class Sprite : Object { }

public class SpriteRenderer : Component
{
    public bool enabled = true;
    public Sprite sprite;
    public Color color = Color.white;
    public string sortingLayerName = "Default";
}
