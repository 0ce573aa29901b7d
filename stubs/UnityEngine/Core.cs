// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, Transform, MonoBehaviour, coroutines, UnityEvent.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

[AttributeUsage(AttributeTargets.Field)]
public sealed class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header) { }
}

[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute { }

public class Object
{
    static int lastId;
    internal readonly int id = ++lastId;
    internal bool destroyed;
    string objName = "";

    public virtual string name { get => objName; set => objName = value; }
    /// <summary>
    /// Uses the short type name, so a GameObject prints as "Cube (GameObject)", whereas Unity puts
    /// the namespace-qualified name in the brackets, as in "Cube (UnityEngine.GameObject)".
    /// </summary>
    public override string ToString() => name + " (" + GetType().Name + ")";
    public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
    public override int GetHashCode() => id;

    // A destroyed object equals null and tests false.
    public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
    public static bool operator ==(Object a, Object b) => !a || !b ? !a && !b : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);

    public static void Destroy(Object obj) => Loop.MarkForDestroy(obj);
    public static T Instantiate<T>(T original) where T : Object => (T)Loop.Clone(original, false, default, default);
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Loop.Clone(original, true, position, rotation);
    public static Object Instantiate(Object original) => Loop.Clone(original, false, default, default);
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Loop.Clone(original, true, position, rotation);
}

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new();
    internal Transform tr;
    internal bool active = true, prefab;

    public GameObject() : this("New Game Object") { }
    public GameObject(string name)
    {
        this.name = name;
        tr = new Transform { go = this };
        components.Add(tr);
        Loop.Register(this);
    }

    /// <summary>
    /// Any string is accepted as a tag in this stub, while Unity rejects a tag that is not defined
    /// in the project's tag list.
    /// </summary>
    public string tag { get; set; } = "Untagged";
    /// <summary>
    /// Any integer is kept here, while Unity limits layers to 0 through 31.
    /// </summary>
    public int layer { get; set; }
    public Transform transform => tr;
    public bool activeSelf => active;
    public bool activeInHierarchy => active && (tr.parentT == null || tr.parentT.go.activeInHierarchy);
    /// <summary>
    /// A tag that is not defined simply compares unequal in this stub, where Unity reports an error
    /// for it.
    /// </summary>
    public bool CompareTag(string t) => tag == t;

    /// <summary>
    /// No OnEnable or OnDisable message goes out here when activity changes, unlike Unity, which
    /// sends them to the object's enabled scripts.
    /// </summary>
    public void SetActive(bool value)
    {
        if (active == value) return;
        bool was = activeInHierarchy;
        active = value;
        if (was != activeInHierarchy && !prefab && !destroyed) Loop.ActiveChanged(this, !was);
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public Component AddComponent(Type type)
    {
        if (type == typeof(RectTransform)) return UseRect();
        if (typeof(Transform).IsAssignableFrom(type)) return tr;
        var c = (Component)Activator.CreateInstance(type, true);
        c.go = this;
        components.Add(c);
        c.OnAdded();
        if (c is MonoBehaviour mb) { Loop.FillEmpty(mb); Loop.Added(mb); }
        return c;
    }

    // Replaces the plain Transform by a RectTransform, keeping place, parent and children.
    internal RectTransform UseRect()
    {
        if (tr is RectTransform r) return r;
        var n = new RectTransform { go = this, parentT = tr.parentT, localPosition = tr.localPosition, angle = tr.angle, localScale = tr.localScale };
        n.children.AddRange(tr.children);
        foreach (var c in n.children) c.parentT = n;
        if (n.parentT != null) n.parentT.children[n.parentT.children.FindIndex(x => ReferenceEquals(x, tr))] = n;
        components[components.FindIndex(x => ReferenceEquals(x, tr))] = n;
        tr.destroyed = true;
        tr = n;
        return n;
    }

    public T GetComponent<T>()
    {
        foreach (var c in components) if (c is T t) return t;
        return default;
    }

    public T[] GetComponents<T>()
    {
        var list = new List<T>();
        foreach (var c in components) if (c is T t) list.Add(t);
        return list.ToArray();
    }

    public T GetComponentInChildren<T>(bool includeInactive = false)
    {
        var list = new List<T>();
        Collect(this, includeInactive, list, true);
        return list.Count > 0 ? list[0] : default;
    }

    public T[] GetComponentsInChildren<T>(bool includeInactive = false)
    {
        var list = new List<T>();
        Collect(this, includeInactive, list, false);
        return list.ToArray();
    }

    public T GetComponentInParent<T>(bool includeInactive = false)
    {
        for (var t = tr; t != null; t = t.parentT)
            if (includeInactive || t.go.activeInHierarchy)
                foreach (var c in t.go.components) if (c is T found) return found;
        return default;
    }

    // Depth first, self first; inactive objects are skipped unless asked for.
    static void Collect<T>(GameObject g, bool inactive, List<T> list, bool first)
    {
        if (!inactive && !g.activeInHierarchy) return;
        foreach (var c in g.components)
            if (c is T t) { list.Add(t); if (first) return; }
        foreach (var ch in g.tr.children)
        {
            Collect(ch.go, inactive, list, first);
            if (first && list.Count > 0) return;
        }
    }
}

public class Component : Object
{
    internal GameObject go;
    public GameObject gameObject => go;
    public Transform transform => go.tr;
    public string tag { get => go.tag; set => go.tag = value; }
    public override string name { get => go.name; set => go.name = value; }
    public bool CompareTag(string t) => go.tag == t;
    public T GetComponent<T>() => go.GetComponent<T>();
    public T[] GetComponents<T>() => go.GetComponents<T>();
    public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
    public T GetComponentInParent<T>(bool includeInactive = false) => go.GetComponentInParent<T>(includeInactive);
    internal virtual void OnAdded() { }
}

public class Behaviour : Component
{
    internal bool en = true;
    /// <summary>
    /// Setting enabled only flips the flag in this stub, while Unity also sends OnEnable or
    /// OnDisable when the script's object is active.
    /// </summary>
    public virtual bool enabled { get => en; set => en = value; }
    public bool isActiveAndEnabled => en && go.activeInHierarchy;
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;
    public Coroutine StartCoroutine(IEnumerator routine) => Loop.StartCoroutine(this, routine);
    public void StopAllCoroutines() => Loop.StopCoroutines(this);
}

// Position and z rotation; world = parent position + parent rotation applied to localPosition (no scale).
public class Transform : Component
{
    internal Transform parentT;
    internal readonly List<Transform> children = new();
    internal float angle;

    public Vector3 localPosition { get; set; }
    public Vector3 localScale { get; set; } = Vector3.one;
    internal float worldAngle => parentT == null ? angle : parentT.worldAngle + angle;

    public Vector3 position
    {
        get => parentT == null ? localPosition : parentT.position + Quaternion.Euler(0f, 0f, parentT.worldAngle) * localPosition;
        set => localPosition = parentT == null ? value : Quaternion.Euler(0f, 0f, -parentT.worldAngle) * (value - parentT.position);
    }
    public Quaternion rotation
    {
        get => Quaternion.Euler(0f, 0f, worldAngle);
        set => angle = value.angle - (parentT == null ? 0f : parentT.worldAngle);
    }
    public Quaternion localRotation { get => Quaternion.Euler(0f, 0f, angle); set => angle = value.angle; }
    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
    public Vector3 up
    {
        get { float r = worldAngle * Mathf.Deg2Rad; return new Vector3(-Mathf.Sin(r), Mathf.Cos(r), 0f); }
    }

    public Transform parent { get => parentT; set => SetParent(value); }
    public int childCount => children.Count;
    /// <summary>
    /// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity throws
    /// a UnityException.
    /// </summary>
    public Transform GetChild(int index) => children[index];

    public void SetParent(Transform p) => SetParent(p, true);
    public void SetParent(Transform p, bool worldPositionStays)
    {
        bool was = go.activeInHierarchy;
        Vector3 pos = position;
        float ang = worldAngle;
        parentT?.children.RemoveAll(x => ReferenceEquals(x, this));
        parentT = p;
        p?.children.Add(this);
        if (worldPositionStays)
        {
            position = pos;
            angle = ang - (p == null ? 0f : p.worldAngle);
        }
        if (p != null && p.go.prefab && !go.prefab) Loop.MarkPrefab(go);
        else if (was != go.activeInHierarchy && !go.prefab) Loop.ActiveChanged(go, !was);
    }
}

public class RectTransform : Transform
{
    public Vector2 sizeDelta = new Vector2(100f, 100f);
}

public class YieldInstruction { }

public sealed class WaitForSeconds : YieldInstruction
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public sealed class Coroutine : YieldInstruction
{
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    internal bool done;
    internal float until;
    internal Coroutine inner;
    internal int frame;
}

public class AsyncOperation : YieldInstruction
{
    public bool allowSceneActivation = true;
    public bool isDone { get; internal set; }
}

public abstract class UnityEventBase
{
    internal List<Delegate> calls = new();
    public void RemoveAllListeners() => calls.Clear();
}

public class UnityEvent : UnityEventBase
{
    public void AddListener(Action call) => calls.Add(call);
    public void RemoveListener(Action call) => calls.Remove(call);
    public void Invoke()
    {
        foreach (Action call in calls.ToArray()) call();
    }
}

public class UnityEvent<T> : UnityEventBase
{
    public void AddListener(Action<T> call) => calls.Add(call);
    public void RemoveListener(Action<T> call) => calls.Remove(call);
    public void Invoke(T value)
    {
        foreach (Action<T> call in calls.ToArray()) call(value);
    }
}
