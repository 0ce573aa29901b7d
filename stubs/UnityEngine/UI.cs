// Stand-in for the Unity engine: the UI components (Text, Image, Selectable, Button, Slider, Toggle, ScrollRect, CanvasScaler).

namespace UnityEngine.UI;

public class Text : Behaviour
{
    public string text = "";
    public Color color = Color.white;
}

public class Image : Behaviour
{
    public Sprite sprite;
    public Color color = Color.white;
}

public class Selectable : Behaviour
{
    public bool interactable = true;
}

public class Button : Selectable
{
    public UnityEvent onClick = new();
}

// The value stays in [minValue, maxValue] (rounded with wholeNumbers); setting it from code calls no listener.
public class Slider : Selectable
{
    float min, max = 1f, val;
    bool whole;
    public UnityEvent<float> onValueChanged = new();

    public float minValue { get => min; set { min = value; val = Fix(val); } }
    public float maxValue { get => max; set { max = value; val = Fix(val); } }
    public bool wholeNumbers { get => whole; set { whole = value; val = Fix(val); } }
    public float value { get => val; set => val = Fix(value); }

    float Fix(float v)
    {
        v = Mathf.Clamp(v, min, max);
        return whole ? Mathf.Round(v) : v;
    }
}

public class Toggle : Selectable
{
    public bool isOn;
}

public class ScrollRect : Behaviour
{
    public float verticalNormalizedPosition = 1f;
}

public class CanvasScaler : Behaviour
{
    public Vector2 referenceResolution = new Vector2(800f, 600f);
}
