// Stand-in for the Unity engine: 2-D bodies moved by velocity, plain box/circle colliders, trigger overlaps.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Rigidbody2D : Component
{
    public float mass = 1f, drag, angularDrag = 0.05f;
    public bool freezeRotation;
    Vector2 v;
    float av;
    bool sleeping;

    public Vector2 velocity { get => v; set { v = value; sleeping = false; } }
    public float angularVelocity { get => av; set { av = value; sleeping = false; } }
    public void AddForce(Vector2 force) { v += force * (Loop.fixedStep / mass); sleeping = false; }
    public void AddTorque(float torque) { av += torque * (Loop.fixedStep / mass); sleeping = false; }
    /// <summary>
    /// Sets the rotation at once, unlike Unity, which applies it during the next physics step.
    /// </summary>
    public void MoveRotation(float angle) => transform.rotation = Quaternion.Euler(0f, 0f, angle);
    public void Sleep() => sleeping = true;
    public void WakeUp() => sleeping = false;
    public bool IsSleeping() => sleeping;

    /// <summary>
    /// No gravity is applied and solid colliders never push bodies apart, unlike Unity, where
    /// gravityScale defaults to 1 and non-trigger colliders collide.
    /// </summary>
    internal void Move(float dt)
    {
        if (sleeping) return;
        if (drag > 0f) v *= 1f / (1f + drag * dt);
        if (v.x != 0f || v.y != 0f) transform.position += (Vector3)(v * dt);
        if (freezeRotation) { av = 0f; return; }
        if (angularDrag > 0f) av *= 1f / (1f + angularDrag * dt);
        transform.angle += av * dt;
    }
}

// Shapes are plain: boxes (size) and circles (radius) at transform.position + offset, no rotation or scale.
public class Collider2D : Behaviour
{
    public bool isTrigger;
    public Vector2 offset;
    public override bool enabled
    {
        get => en;
        set { if (!value) Physics2D.Forget(this); en = value; }
    }
    internal virtual Vector2 half => Vector2.zero;
    internal virtual float radius2D => -1f;
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size = Vector2.one;
    internal override Vector2 half => size * 0.5f;
}

/// <summary>
/// Tested as a box of this size, unlike Unity, where the collider's points give its shape; the edge
/// collider below is handled the same way.
/// </summary>
public class PolygonCollider2D : Collider2D
{
    public Vector2 size = Vector2.one;
    internal override Vector2 half => size * 0.5f;
}

public class EdgeCollider2D : Collider2D
{
    public Vector2 size = Vector2.one;
    internal override Vector2 half => size * 0.5f;
}

public class CircleCollider2D : Collider2D
{
    public float radius = 0.5f;
    internal override float radius2D => radius;
}

public class Collider : Component { }

public struct RaycastHit2D
{
    public Collider2D collider;
    public Vector2 point;
    public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
}

public struct LayerMask
{
    public static int NameToLayer(string layerName) => layerName == "Grid" ? 8 : layerName == "UI" ? 5 : layerName == "Default" ? 0 : -1;
}

public static class Physics2D
{
    internal static readonly HashSet<long> pairs = new();

    // Only the point at origin is tested (MovementGrid casts with a zero direction).
    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = -5)
    {
        foreach (var c in Colliders())
        {
            if ((layerMask & (1 << c.go.layer)) == 0) continue;
            Vector2 d = origin - Center(c), h = c.half;
            float r = c.radius2D;
            if (r >= 0f ? d.sqrMagnitude <= r * r : Mathf.Abs(d.x) <= h.x && Mathf.Abs(d.y) <= h.y)
                return new RaycastHit2D { collider = c, point = origin };
        }
        return default;
    }

    internal static void Forget(Collider2D c) => pairs.RemoveWhere(k => (int)(k >> 32) == c.id || (int)k == c.id);

    static Vector2 Center(Collider2D c) => (Vector2)c.transform.position + c.offset;

    static List<Collider2D> Colliders()
    {
        var list = new List<Collider2D>();
        foreach (var g in Loop.scene)
            if (!g.destroyed && g.activeInHierarchy)
                foreach (var c in g.components) if (c is Collider2D col && col.en) list.Add(col);
        return list;
    }

    // Move bodies, then report pairs (one a trigger, not on the same object) that newly overlap.
    internal static void Simulate(float dt)
    {
        // Only OnTriggerEnter2D is ever sent, with no stay or exit messages, and neither object
        // needs a Rigidbody2D, unlike Unity.
        foreach (var g in Loop.scene.ToArray())
            if (!g.destroyed && g.activeInHierarchy)
                foreach (var c in g.components.ToArray()) if (c is Rigidbody2D rb) rb.Move(dt);

        var cols = Colliders();
        int n = cols.Count;
        var ctr = new Vector2[n];
        var ext = new Vector2[n];
        var rad = new float[n];
        for (int i = 0; i < n; i++)
        {
            ctr[i] = Center(cols[i]);
            rad[i] = cols[i].radius2D;
            ext[i] = rad[i] >= 0f ? new Vector2(rad[i], rad[i]) : cols[i].half;
        }
        var now = new HashSet<long>();
        var fresh = new List<(Collider2D, Collider2D)>();
        for (int i = 0; i < n; i++)
            for (int j = i + 1; j < n; j++)
            {
                Collider2D a = cols[i], b = cols[j];
                if (!(a.isTrigger || b.isTrigger) || ReferenceEquals(a.go, b.go)) continue;
                Vector2 d = ctr[i] - ctr[j];
                if (Mathf.Abs(d.x) >= ext[i].x + ext[j].x || Mathf.Abs(d.y) >= ext[i].y + ext[j].y) continue;
                if (rad[i] >= 0f && rad[j] >= 0f && d.sqrMagnitude >= (rad[i] + rad[j]) * (rad[i] + rad[j])) continue;
                if (rad[i] >= 0f && rad[j] < 0f && !CircleBox(d, rad[i], ext[j])) continue;
                if (rad[j] >= 0f && rad[i] < 0f && !CircleBox(d, rad[j], ext[i])) continue;
                long k = Key(a, b);
                now.Add(k);
                if (!pairs.Contains(k)) fresh.Add((a, b));
            }
        pairs.Clear();
        pairs.UnionWith(now);
        foreach (var (a, b) in fresh)
        {
            Enter(a.go, b);
            Enter(b.go, a);
        }
    }

    static bool CircleBox(Vector2 d, float r, Vector2 h)
    {
        float dx = Math.Max(Math.Abs(d.x) - h.x, 0f), dy = Math.Max(Math.Abs(d.y) - h.y, 0f);
        return dx * dx + dy * dy < r * r || (dx == 0f && dy == 0f);
    }

    static long Key(Collider2D a, Collider2D b) =>
        a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id;

    static void Enter(GameObject g, Collider2D other)
    {
        if (g.destroyed || !g.activeInHierarchy) return;
        foreach (var c in g.components.ToArray())
            if (c is MonoBehaviour mb && !mb.destroyed) Loop.Send(mb, "OnTriggerEnter2D", other);
    }
}
