// Stand-in for the Unity engine: the event system (current selection, select handlers, pointer-over flag).
using System;

namespace UnityEngine.EventSystems;

public class BaseEventData
{
    public BaseEventData(EventSystem eventSystem) { currentEventSystem = eventSystem; }
    public EventSystem currentEventSystem { get; }
}

public interface ISelectHandler
{
    void OnSelect(BaseEventData eventData);
}

public class EventSystem : Behaviour
{
    public static EventSystem current { get; set; }
    public static bool pointerOverUI;   // set by the host
    [NonSerialized] GameObject selected;

    public GameObject currentSelectedGameObject => selected;
    public bool IsPointerOverGameObject() => pointerOverUI;

    internal override void OnAdded()
    {
        if (!go.prefab) current = this;
    }

    public void SetSelectedGameObject(GameObject selection)
    {
        if (selected == selection) return;
        var data = new BaseEventData(this);
        selected = selection;
        if (selection) Execute<ISelectHandler>(selection, "OnSelect", h => h.OnSelect(data));
    }

    // Only active and enabled handlers get the event; their exceptions are logged.
    static void Execute<T>(GameObject g, string method, Action<T> call)
    {
        foreach (var c in g.components.ToArray())
            if (c is T h && (!(c is Behaviour b) || b.isActiveAndEnabled))
            {
                try { call(h); }
                catch (Exception ex) { Loop.LogException(c, method, ex); }
            }
    }
}
