// Stand-in for the Unity engine: the player loop the host drives (frames, messages, coroutines, Instantiate, Destroy, scene loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine;

public static class Loop
{
    public const float fixedStep = 1f / 60f;
    public static Action<string> log = Console.WriteLine;
    public static Action<string> sceneBuilder;
    public static bool quitRequested;

    internal static readonly List<GameObject> scene = new();
    static readonly List<GameObject> prefabs = new();
    static readonly List<Object> doomed = new();
    static readonly List<Coroutine> routines = new();
    static readonly List<MonoBehaviour> pending = new();
    static bool building;
    static int frame;
    internal static string loadName;
    internal static AsyncOperation loadOp;

    public static void Reset(int seed = 1)
    {
        DropAll();
        frame = Time.frameCount = 0;
        Time.time = 0f;
        Input.Clear();
        Random.InitState(seed);
        building = quitRequested = EventSystem.pointerOverUI = false;
        pending.Clear();
        Screen.Reset();
        AudioListener.volume = 1f;
    }

    static void DropAll()
    {
        foreach (var g in scene) Kill(g);
        foreach (var g in prefabs) Kill(g);
        scene.Clear(); prefabs.Clear(); doomed.Clear(); routines.Clear(); Physics2D.pairs.Clear();
        EventSystem.current = null;
        loadName = null; loadOp = null;
    }

    public static void LoadScene(string name)
    {
        DropAll();
        BeginScene();
        try { sceneBuilder?.Invoke(name); }
        finally { EndScene(); }
        log?.Invoke("scene loaded: " + name);
    }

    public static void BeginScene() { building = true; pending.Clear(); }

    public static void EndScene()
    {
        building = false;
        var list = pending.ToArray();
        pending.Clear();
        foreach (var mb in list)
            if (!mb.awoken && !mb.destroyed && !mb.go.prefab && mb.go.activeInHierarchy) Awake(mb);
    }

    public static GameObject Prefab(GameObject go)
    {
        go.tr.parentT?.children.RemoveAll(x => ReferenceEquals(x, go.tr));
        go.tr.parentT = null;
        MarkPrefab(go);
        prefabs.Add(go);
        return go;
    }

    internal static void MarkPrefab(GameObject go) { Mark(go); scene.RemoveAll(g => g.prefab); }
    static void Mark(GameObject g) { g.prefab = true; foreach (var t in g.tr.children) Mark(t.go); }

    internal static void Register(GameObject g) => scene.Add(g);
    public static List<GameObject> Objects() => scene.FindAll(g => !g.destroyed);
    /// <summary>
    /// Compares the whole name, so a path such as "Parent/Child" only finds an object literally
    /// named that, whereas Unity's GameObject.Find walks such a path through the hierarchy.
    /// </summary>
    public static GameObject Find(string name) => scene.Find(g => !g.destroyed && g.name == name && g.activeInHierarchy);

    public static void Run(int frames) { for (int i = 0; i < frames; i++) Step(); }

    /// <summary>
    /// Each frame here is exactly one fixed step of 1/60 s, so FixedUpdate runs once per Update and
    /// Time.time is frame times fixedStep, while Unity runs FixedUpdate zero or more times per
    /// frame from real elapsed time. No LateUpdate is sent by this step, unlike Unity.
    /// </summary>
    public static void Step()
    {
        Time.frameCount = ++frame;
        Time.time = (float)(frame * (double)fixedStep);
        Input.NewFrame();
        for (bool again = true; again;)
        {
            again = false;
            foreach (var mb in Behaviours())
                if (!mb.started && mb.awoken && mb.en && !mb.destroyed && mb.go.activeInHierarchy)
                {
                    mb.started = true;
                    again = true;
                    Send(mb, "Start");
                }
        }
        var all = Behaviours();
        foreach (var mb in all) if (Live(mb)) Send(mb, "FixedUpdate");
        Physics2D.Simulate(fixedStep);
        foreach (var mb in all) if (Live(mb)) Send(mb, "Update");
        RunCoroutines();
        foreach (var g in scene.ToArray())
            if (!g.destroyed && g.activeInHierarchy)
                foreach (var c in g.components.ToArray()) if (c is Animator a && a.en) a.Tick(fixedStep);
        FlushDestroy();
        if (loadName != null && (loadOp == null || loadOp.allowSceneActivation))
        {
            var op = loadOp;
            // Every object is dropped on the load, as nothing can be kept across it the way
            // Unity's DontDestroyOnLoad keeps an object.
            LoadScene(loadName);
            if (op != null) op.isDone = true;
        }
    }

    static bool Live(MonoBehaviour mb) => mb.started && mb.en && !mb.destroyed && mb.go.activeInHierarchy;

    static List<MonoBehaviour> Behaviours()
    {
        var list = new List<MonoBehaviour>();
        foreach (var g in scene)
            if (!g.destroyed) foreach (var c in g.components) if (c is MonoBehaviour mb) list.Add(mb);
        return list;
    }

    // ---- activation, Awake, Destroy

    internal static void Added(MonoBehaviour mb)
    {
        if (building) pending.Add(mb);
        else if (!mb.go.prefab && mb.go.activeInHierarchy) Awake(mb);
    }

    internal static void Awake(MonoBehaviour mb) { mb.awoken = true; Send(mb, "Awake"); }

    // Activation resets animators and wakes never-awoken scripts; deactivation stops coroutines and overlaps.
    internal static void ActiveChanged(GameObject g, bool now)
    {
        var list = new List<GameObject>();
        Collect(g, list);
        foreach (var o in list)
        {
            if (!now)
            {
                foreach (var c in o.components)
                    if (c is MonoBehaviour mb) StopCoroutines(mb);
                    else if (c is Collider2D col) Physics2D.Forget(col);
                continue;
            }
            foreach (var c in o.components) if (c is Animator a) a.Rebind();
            if (building) continue;
            foreach (var c in o.components.ToArray())
                if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed && o.activeInHierarchy) Awake(mb);
        }
    }

    static void Collect(GameObject g, List<GameObject> list)
    {
        list.Add(g);
        foreach (var t in g.tr.children) if (t.go.active) Collect(t.go, list);
    }

    internal static void MarkForDestroy(Object o) { if (o) doomed.Add(o); }

    static void FlushDestroy()
    {
        while (doomed.Count > 0)
        {
            var list = doomed.ToArray();
            doomed.Clear();
            foreach (var o in list)
            {
                if (!o) continue;
                if (o is GameObject g)
                {
                    g.tr.parentT?.children.RemoveAll(x => ReferenceEquals(x, g.tr));
                    Kill(g);
                }
                else if (o is Transform) log?.Invoke("Destroying the transform component is not permitted.");
                else if (o is Component c)
                {
                    c.go.components.RemoveAll(x => ReferenceEquals(x, c));
                    KillComponent(c);
                }
                else o.destroyed = true;
            }
        }
        scene.RemoveAll(g => g.destroyed);
    }

    /// <summary>
    /// Destroying sends no OnDestroy to the scripts here, unlike Unity, which calls OnDestroy on
    /// destroyed scripts that have been awoken.
    /// </summary>
    static void Kill(GameObject g)
    {
        g.destroyed = true;
        foreach (var c in g.components) KillComponent(c);
        foreach (var t in g.tr.children) Kill(t.go);
    }

    static void KillComponent(Component c)
    {
        c.destroyed = true;
        if (c is MonoBehaviour mb) StopCoroutines(mb);
    }

    // ---- messages: found by name on the most derived declaring type, cached per type

    static readonly Dictionary<(Type, string), Func<object, object, object>> messages = new();

    internal static void Send(MonoBehaviour mb, string name, object arg = null)
    {
        var f = Message(mb.GetType(), name);
        if (f == null) return;
        try { if (f(mb, arg) is IEnumerator e) StartCoroutine(mb, e); }
        catch (Exception ex) { LogException(mb, name, ex); }
    }

    internal static void LogException(object who, string method, Exception ex)
    {
        if (ex is TargetInvocationException t && t.InnerException != null) ex = t.InnerException;
        log?.Invoke("exception in " + who.GetType().Name + "." + method + ": " + ex.Message);
    }

    static Func<object, object, object> Message(Type type, string name)
    {
        if (messages.TryGetValue((type, name), out var f)) return f;
        for (var t = type; f == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (var m in t.GetMethods(All))
                if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters)
                {
                    f = Compile(t, m);
                    break;
                }
        return messages[(type, name)] = f;
    }

    static Func<object, object, object> Compile(Type t, MethodInfo m)
    {
        var self = Expression.Parameter(typeof(object));
        var arg = Expression.Parameter(typeof(object));
        var ps = m.GetParameters();
        var args = ps.Length == 0 ? Array.Empty<Expression>() : new Expression[] { Expression.Convert(arg, ps[0].ParameterType) };
        Expression call = Expression.Call(Expression.Convert(self, t), m, args);
        Expression body = m.ReturnType == typeof(void) ? Expression.Block(call, Expression.Constant(null)) : Expression.Convert(call, typeof(object));
        return Expression.Lambda<Func<object, object, object>>(body, self, arg).Compile();
    }

    // ---- coroutines: first step at once, WaitForSeconds on Time.time, anything else = next frame

    internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
    {
        if (routine == null) return null;
        if (!mb.go.activeInHierarchy)
        {
            log?.Invoke("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
            return null;
        }
        var c = new Coroutine { owner = mb, routine = routine };
        routines.Add(c);
        Advance(c);
        return c;
    }

    static void Advance(Coroutine c)
    {
        c.frame = frame; c.until = 0f; c.inner = null;
        try
        {
            if (!c.routine.MoveNext()) { c.done = true; return; }
            object y = c.routine.Current;
            if (y is WaitForSeconds w) c.until = Time.time + w.seconds;
            else if (y is Coroutine inner) c.inner = inner;
        }
        catch (Exception ex)
        {
            c.done = true;
            string n = c.routine.GetType().Name;
            int a = n.IndexOf('<'), b = n.IndexOf('>');
            LogException(c.owner, a >= 0 && b > a ? n.Substring(a + 1, b - a - 1) : n, ex);
        }
    }

    static void RunCoroutines()
    {
        for (int i = 0; i < routines.Count; i++)
        {
            var c = routines[i];
            if (c.done || c.frame == frame || (c.inner != null && !c.inner.done) || Time.time < c.until - 1e-4f) continue;
            Advance(c);
        }
        routines.RemoveAll(c => c.done);
    }

    internal static void StopCoroutines(MonoBehaviour mb)
    {
        foreach (var c in routines) if (ReferenceEquals(c.owner, mb)) c.done = true;
    }

    // ---- Instantiate: deep copy of the hierarchy, references inside it point at the copy

    internal static Object Clone(Object original, bool place, Vector3 pos, Quaternion rot)
    {
        if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
        var src = original as GameObject ?? (original as Component)?.go;
        // Only GameObjects and components can be copied in this stub, while Unity's Instantiate
        // also copies other objects such as ScriptableObjects.
        if (src == null) throw new NotSupportedException("Instantiate of " + original.GetType().Name);
        var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
        var made = new List<GameObject>();
        var root = CopyTree(src, null, map, made);
        root.name = src.name + "(Clone)";
        root.tr.localPosition = place ? pos : src.tr.position;
        root.tr.angle = place ? rot.angle : src.tr.worldAngle;
        foreach (var kv in map)
            if (kv.Key is Component c && !(c is Transform)) CopyFields(c, (Component)kv.Value, map);
        foreach (var g in made)
            foreach (var c in g.components.ToArray())
                if (c is MonoBehaviour mb)
                {
                    if (building) pending.Add(mb);
                    else if (!mb.awoken && !mb.destroyed && g.activeInHierarchy) Awake(mb);
                }
        return map[original];
    }

    static GameObject CopyTree(GameObject s, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
    {
        var g = new GameObject(s.name) { tag = s.tag, layer = s.layer };
        g.active = s.active;
        if (s.tr is RectTransform sr) g.UseRect().sizeDelta = sr.sizeDelta;
        g.tr.localPosition = s.tr.localPosition; g.tr.angle = s.tr.angle; g.tr.localScale = s.tr.localScale;
        if (parent != null) { g.tr.parentT = parent; parent.children.Add(g.tr); }
        map[s] = g; map[s.tr] = g.tr;
        made.Add(g);
        foreach (var c in s.components)
            if (!(c is Transform))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g;
                g.components.Add(n);
                map[c] = n;
            }
        foreach (var t in s.tr.children) CopyTree(t.go, g.tr, map, made);
        return g;
    }

    static void CopyFields(Component s, Component d, Dictionary<Object, Object> map)
    {
        foreach (var f in Fields(s.GetType())) f.SetValue(d, CopyValue(f.GetValue(s), map));
        if (d is MonoBehaviour mb) FillEmpty(mb);
    }

    static object CopyValue(object v, Dictionary<Object, Object> map)
    {
        switch (v)
        {
            case Object o:
                return map.TryGetValue(o, out var c) ? c : o;
            case Array a:
                var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                return na;
            case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                var nl = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in l) nl.Add(CopyValue(x, map));
                return nl;
            case UnityEventBase e:
                var ne = (UnityEventBase)Activator.CreateInstance(e.GetType());
                ne.calls = (List<Delegate>)CopyValue(e.calls, map);
                return ne;
            case Delegate d:
                return Delegate.Combine(Array.ConvertAll(d.GetInvocationList(), x =>
                    x.Target is Object t && map.TryGetValue(t, out var nt) ? Delegate.CreateDelegate(x.GetType(), nt, x.Method) : x));
            default:
                // Any other reference value, such as a plain class instance or a dictionary, ends
                // up shared between original and copy here, while Unity's copy gets its own
                // instance of serialized classes.
                return v;
        }
    }

    const BindingFlags All = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new();

    // Scripts: public and [SerializeField] fields, and enabled; engine components: every field not [NonSerialized].
    static List<FieldInfo> Fields(Type type)
    {
        if (fieldCache.TryGetValue(type, out var list)) return list;
        list = new List<FieldInfo>();
        bool script = typeof(MonoBehaviour).IsAssignableFrom(type);
        for (var t = type; t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            foreach (var f in t.GetFields(All))
            {
                bool ns = f.IsDefined(typeof(NonSerializedAttribute), false);
                bool keep = script ? (f.IsPublic && !ns || f.IsDefined(typeof(SerializeField), false)) && !typeof(Delegate).IsAssignableFrom(f.FieldType) : !ns;
                if (keep && !f.IsInitOnly) list.Add(f);
            }
        if (script) list.Add(typeof(Behaviour).GetField("en", All));
        return fieldCache[type] = list;
    }

    // Public List<T> and T[] fields that are null start empty, as the serializer leaves them.
    internal static void FillEmpty(MonoBehaviour mb)
    {
        foreach (var f in Fields(mb.GetType()))
        {
            if (f.GetValue(mb) != null) continue;
            var t = f.FieldType;
            if (t.IsArray) f.SetValue(mb, Array.CreateInstance(t.GetElementType(), 0));
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(mb, Activator.CreateInstance(t));
        }
    }
}
