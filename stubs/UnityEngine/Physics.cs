// Plain stand-in for the Unity engine: box colliders as world AABBs (rotation and scale ignored), ray and sphere queries, and an orthographic camera.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public struct Bounds
{
    public Vector3 center, size;
    public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
    public Vector3 extents => size * 0.5f;
    public Vector3 min => center - extents;
    public Vector3 max => center + extents;
}

public struct Ray
{
    public Vector3 origin;
    Vector3 dir;
    public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
    public Vector3 direction { get => dir; set => dir = value.normalized; }
    public Vector3 GetPoint(float distance) => origin + dir * distance;
}

public struct RaycastHit
{
    public Vector3 point;
    public float distance;
    public Collider collider;
    public Transform transform => collider ? collider.transform : null;
}

public class Collider : Component
{
    public bool isTrigger;
    public bool enabled = true;
    public virtual Bounds bounds => new(transform.position, Vector3.zero);
}

public class BoxCollider : Collider
{
    public Vector3 center;
    public Vector3 size = Vector3.one;
    public override Bounds bounds => new(transform.position + center, size);
}

public class Rigidbody : Component
{
    /// <summary>
    /// Writes the transform at once, while in Unity a position set on a Rigidbody reaches the
    /// transform only after the next physics step.
    /// </summary>
    public Vector3 position { get => transform.position; set => transform.position = value; }
}

public static class Physics
{
    public const int IgnoreRaycastLayer = 1 << 2, DefaultRaycastLayers = ~IgnoreRaycastLayer, AllLayers = -1;

    // Enabled colliders on active scene objects whose layer is in the mask.
    static List<Collider> Colliders(int layerMask)
    {
        var l = new List<Collider>();
        foreach (var go in EngineHost.ActiveObjects())
            if ((layerMask & (1 << go.layer)) != 0)
                foreach (var c in go.components) if (c is Collider col && col.enabled) l.Add(col);
        return l;
    }

    // Slab test; a ray starting inside a box does not hit it, as in Unity.
    static bool Hit(Ray ray, Collider c, float maxDistance, out RaycastHit hit)
    {
        hit = default;
        Bounds b = c.bounds;
        Vector3 min = b.min, max = b.max;
        float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
        for (int i = 0; i < 3; i++)
        {
            float o = ray.origin[i], d = ray.direction[i];
            if (Math.Abs(d) < 1e-8f)
            {
                if (o < min[i] || o > max[i]) return false;
                continue;
            }
            float t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
            if (t1 > t2) (t1, t2) = (t2, t1);
            enter = Math.Max(enter, t1);
            exit = Math.Min(exit, t2);
        }
        if (enter > exit || enter < 0 || enter > maxDistance) return false;
        hit = new RaycastHit { point = ray.GetPoint(enter), distance = enter, collider = c };
        return true;
    }

    public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
    {
        var hits = new List<RaycastHit>();
        foreach (var c in Colliders(layerMask)) if (Hit(ray, c, maxDistance, out var h)) hits.Add(h);
        hits.Sort((a, b) => a.distance.CompareTo(b.distance));
        return hits.ToArray();
    }

    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
    {
        var hits = RaycastAll(ray, maxDistance, layerMask);
        hitInfo = hits.Length > 0 ? hits[0] : default;
        return hits.Length > 0;
    }

    public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
    {
        var l = new List<Collider>();
        foreach (var c in Colliders(layerMask))
        {
            Bounds b = c.bounds;
            Vector3 min = b.min, max = b.max, d = default;
            for (int i = 0; i < 3; i++) d[i] = position[i] - Mathf.Clamp(position[i], min[i], max[i]);
            if (d.sqrMagnitude <= radius * radius) l.Add(c);
        }
        return l.ToArray();
    }
}

public class Camera : Behaviour
{
    public bool orthographic;
    public float orthographicSize = 5f;
    public float aspect => (float)Screen.width / Screen.height;

    // The first enabled camera on an active object tagged MainCamera.
    public static Camera main
    {
        get
        {
            foreach (var go in EngineHost.ActiveObjects())
                if (go.CompareTag("MainCamera"))
                    foreach (var c in go.components) if (c is Camera cam && cam.enabled) return cam;
            return null;
        }
    }

    /// <summary>
    /// The ray is always built as for an orthographic camera, even when orthographic is false,
    /// where Unity casts it through a perspective view.
    /// </summary>
    public Ray ScreenPointToRay(Vector3 position)
    {
        Transform t = transform;
        float nx = position.x / Screen.width * 2 - 1, ny = position.y / Screen.height * 2 - 1;
        return new Ray(t.position + t.right * (nx * orthographicSize * aspect) + t.up * (ny * orthographicSize), t.forward);
    }

    /// <summary>
    /// Orthographic only as well, where Unity projects perspectively for a camera that is not
    /// orthographic.
    /// </summary>
    public Vector3 WorldToScreenPoint(Vector3 position)
    {
        Transform t = transform;
        Vector3 d = position - t.position;
        float nx = Vector3.Dot(d, t.right) / (orthographicSize * aspect), ny = Vector3.Dot(d, t.up) / orthographicSize;
        return new Vector3((nx + 1) / 2 * Screen.width, (ny + 1) / 2 * Screen.height, Vector3.Dot(d, t.forward));
    }
}
