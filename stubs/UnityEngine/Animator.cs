// Stand-in for the Unity engine: Animator as a plain state machine; the host gives the table per object.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public struct AnimatorStateInfo
{
    public int shortNameHash { get; internal set; }
    public float normalizedTime { get; internal set; }
    public float length { get; internal set; }
    public bool IsName(string name) => Animator.StringToHash(name) == shortNameHash;
}

public class Animator : Behaviour
{
    sealed class State { public string name; public int hash; public float length; public string next; }
    sealed class Transition { public int trigger; public string to, from; }
    sealed class Layer { public readonly List<State> states = new(); public readonly List<Transition> transitions = new(); }
    sealed class Table { public readonly List<Layer> layers = new(); }

    Table table;   // the controller asset's part: shared by Instantiate
    [NonSerialized] int[] current;
    [NonSerialized] float[] time;
    [NonSerialized] HashSet<int> triggers = new();
    [NonSerialized] Dictionary<int, float> floats = new();
    [NonSerialized] float spd = 1f;

    public float speed { get => spd; set => spd = value; }

    // Stable FNV-1a hash of the name.
    public static int StringToHash(string name)
    {
        uint h = 2166136261;
        foreach (char c in name) { h ^= c; h *= 16777619; }
        return (int)h;
    }

    // The first state of a layer is its default; with length > 0 and next set it moves on after length seconds.
    public Animator AddState(string name, float length = 0f, string next = null, int layer = 0)
    {
        var l = GetLayer(layer);
        var s = l.states.Find(x => x.name == name);
        if (s == null) l.states.Add(s = new State { name = name, hash = StringToHash(name) });
        s.length = length;
        s.next = next;
        Ensure();
        return this;
    }

    // from null = from any state; a set trigger stays set until a transition uses it.
    public Animator AddTransition(string trigger, string to, string from = null, int layer = 0)
    {
        GetLayer(layer).transitions.Add(new Transition { trigger = StringToHash(trigger), to = to, from = from });
        Ensure();
        return this;
    }

    Layer GetLayer(int i)
    {
        if (table == null) table = new Table();
        while (table.layers.Count <= i) table.layers.Add(new Layer());
        return table.layers[i];
    }

    void Ensure()
    {
        int n = table == null ? 0 : table.layers.Count;
        if (current == null) { current = new int[n]; time = new float[n]; }
        else if (current.Length != n) { Array.Resize(ref current, n); Array.Resize(ref time, n); }
    }

    // Back to the default states, triggers and floats cleared (on activation and Instantiate).
    internal void Rebind()
    {
        Ensure();
        Array.Clear(current, 0, current.Length);
        Array.Clear(time, 0, time.Length);
        triggers.Clear();
        floats.Clear();
    }

    public void SetTrigger(string name) => triggers.Add(StringToHash(name));
    public void ResetTrigger(string name) => triggers.Remove(StringToHash(name));
    public void SetFloat(string name, float value) => floats[StringToHash(name)] = value;
    public float GetFloat(string name) => floats.TryGetValue(StringToHash(name), out var v) ? v : 0f;

    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
    {
        Ensure();
        if (table == null || layerIndex < 0 || layerIndex >= table.layers.Count || table.layers[layerIndex].states.Count == 0) return default;
        var s = table.layers[layerIndex].states[current[layerIndex]];
        float t = time[layerIndex];
        return new AnimatorStateInfo { shortNameHash = s.hash, length = s.length, normalizedTime = s.length > 0f ? t / s.length : t };
    }

    // Triggered transitions here take no time, so none is ever under way.
    public bool IsInTransition(int layerIndex) => false;

    // Hash 0 keeps the current state; layer -1 means the first layer (that holds the state).
    public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
    {
        Ensure();
        if (table == null) return;
        if (layer < 0) layer = stateNameHash == 0 ? 0 : Math.Max(0, table.layers.FindIndex(l => l.states.Exists(s => s.hash == stateNameHash)));
        if (layer >= table.layers.Count || table.layers[layer].states.Count == 0) return;
        var states = table.layers[layer].states;
        if (stateNameHash != 0)
        {
            int i = states.FindIndex(s => s.hash == stateNameHash);
            if (i < 0) return;
            current[layer] = i;
            time[layer] = 0f;
        }
        if (!float.IsInfinity(normalizedTime)) time[layer] = normalizedTime * states[current[layer]].length;
    }

    // Each frame after Update: at most one triggered transition per layer, then time and the timed move.
    internal void Tick(float dt)
    {
        if (table == null) return;
        Ensure();
        for (int i = 0; i < table.layers.Count; i++)
        {
            var l = table.layers[i];
            if (l.states.Count == 0) continue;
            string now = l.states[current[i]].name;
            var hit = l.transitions.Find(t => t.from == null && triggers.Contains(t.trigger))
                ?? l.transitions.Find(t => t.from == now && triggers.Contains(t.trigger));
            if (hit != null)
            {
                triggers.Remove(hit.trigger);
                Go(l, i, hit.to);
            }
            time[i] += dt * spd;
            var s = l.states[current[i]];
            if (s.length > 0f && s.next != null && time[i] >= s.length - 1e-4f)
            {
                float rest = Math.Max(0f, time[i] - s.length);
                Go(l, i, s.next);
                time[i] = rest;
            }
        }
    }

    void Go(Layer l, int i, string name)
    {
        int k = l.states.FindIndex(s => s.name == name);
        if (k < 0) { l.states.Add(new State { name = name, hash = StringToHash(name) }); k = l.states.Count - 1; }
        current[i] = k;
        time[i] = 0f;
    }
}
