// Plain stand-in for the Unity engine: the host's handle on the world (frame loop, messages, coroutines, destroys, scene loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class EngineHost
{
    const int DefaultSeed = 0;
    internal static readonly List<Transform> roots = new(), prefabs = new();
    internal static readonly HashSet<GameObject> keep = new();
    internal static readonly List<Component> woken = new(), pendingStart = new();
    internal static readonly List<(Object obj, double due)> destroyQueue = new();
    internal static readonly List<Coroutine> coroutines = new();
    internal static readonly List<ScriptableObject> assets = new();
    internal static readonly Dictionary<Type, int> order = new();
    static readonly Dictionary<(Type, string), MethodInfo> messages = new();
    internal static int? pendingScene;
    internal static int frameCount;
    internal static double timeD, unscaledD;
    const double Eps = 1e-5; // so that waits of 0.3 s end after three 0.1 s frames despite float rounding
    /// <summary>
    /// Seeded with a fixed value here and again by Reset, so Random.Range gives the same sequence
    /// on every run, while Unity seeds its generator differently at each start.
    /// </summary>
    internal static System.Random random = new System.Random(DefaultSeed);

    public static Action<string> Output { get; set; } = Console.WriteLine;
    public static void Print(string line) => Output?.Invoke(line);
    public static Action<int> SceneBuilder { get; set; }
    public static string PersistentDataPath { get => Application.persistentDataPath; set => Application.persistentDataPath = Directory.CreateDirectory(value).FullName; }
    public static IReadOnlyList<GameObject> SceneRoots => roots.Select(t => t.gameObject).ToList();

    public static void Reset()
    {
        foreach (var t in roots.Concat(prefabs).ToList()) Forget(t);
        foreach (var so in assets) so.destroyed = true;
        roots.Clear(); prefabs.Clear(); keep.Clear(); woken.Clear(); pendingStart.Clear();
        destroyQueue.Clear(); coroutines.Clear(); assets.Clear(); order.Clear();
        pendingScene = null; frameCount = 0; timeD = 0; unscaledD = 0;
        Time.deltaTime = 0; Time.unscaledDeltaTime = 0; Time.timeScale = 1;
        Input.touches = Array.Empty<Touch>(); Input.mouse = Vector3.zero;
        LayerMask.names = LayerMask.Defaults();
        QualitySettings.level = 0;
        EventSystems.EventSystem.current = null;
        SetScreenSize(1920, 1080);
        random = new System.Random(DefaultSeed);
    }
    static void Forget(Transform t)
    {
        t.gameObject.destroyed = true;
        t.gameObject.components.ForEach(c => c.destroyed = true);
        t.children.ForEach(Forget);
    }

    public static GameObject NewPrefab(string name)
    {
        var go = new GameObject(name, false);
        go.transform.Attach(null, true);
        return go;
    }

    public static T LoadAsset<T>(string name, Action<T> setFields) where T : ScriptableObject
    {
        var so = (T)Activator.CreateInstance(typeof(T), true);
        so.name = name;
        setFields?.Invoke(so);
        WakeAsset(so);
        return so;
    }

    public static void SetExecutionOrder(Type type, int order) => EngineHost.order[type] = order;
    public static void DefineLayer(int layer, string name) => LayerMask.names[layer] = name;
    public static void SetScreenSize(int width, int height) { Screen.width = width; Screen.height = height; }
    public static void SetTouches(params Touch[] touches) { Input.touches = touches; if (touches.Length > 0) Input.mouse = touches[0].position; }

    public static void Frame(float unscaledSeconds)
    {
        frameCount++;
        Time.unscaledDeltaTime = unscaledSeconds;
        // No cap is applied, so one long frame gives a large deltaTime, whereas Unity clamps
        // deltaTime to Time.maximumDeltaTime.
        Time.deltaTime = unscaledSeconds * Time.timeScale;
        timeD += Time.deltaTime;
        unscaledD += unscaledSeconds;
        RunStarts();
        var list = Ordered(woken);
        // FixedUpdate runs exactly once per frame, just before Update, instead of on Unity's fixed
        // timestep, which can call it zero or several times in one frame.
        foreach (var c in list) if (Ready(c)) Call(c, "FixedUpdate");
        foreach (var c in list) if (Ready(c)) c.EngineTick();
        foreach (var c in list) if (Ready(c)) Call(c, "Update");
        foreach (var co in coroutines.ToArray())
            if (!co.done && co.frame < frameCount && timeD + Eps >= co.until) Step(co);
        EndOfFrame();
        Input.touches = Array.Empty<Touch>();
    }

    public static void Quit()
    {
        // Only destroys scene objects and sends OnDisable to assets; Unity would also send
        // OnApplicationQuit before this.
        foreach (var t in roots.ToArray()) DestroyNow(t.gameObject);
        foreach (var so in assets.ToArray()) Call(so, "OnDisable");
        assets.Clear();
    }

    static bool Ready(Component c) => !c.destroyed && c.started && c.enabledCalled;
    static List<Component> Ordered(List<Component> l) => l.OrderBy(c => order.GetValueOrDefault(c.GetType())).ToList();

    static void RunStarts()
    {
        while (pendingStart.Count > 0)
        {
            var batch = Ordered(pendingStart);
            pendingStart.Clear();
            foreach (var c in batch)
                if (!c.started && !c.destroyed && c.enabledCalled) { c.started = true; Call(c, "Start"); }
        }
    }

    static void EndOfFrame()
    {
        for (int i; (i = destroyQueue.FindIndex(d => d.due <= timeD + Eps)) >= 0;)
        {
            var o = destroyQueue[i].obj;
            destroyQueue.RemoveAt(i);
            DestroyNow(o);
        }
        if (pendingScene is int index)
        {
            pendingScene = null;
            foreach (var t in roots.ToArray()) if (!keep.Contains(t.gameObject)) DestroyNow(t.gameObject);
            Print("Scene loaded: " + index);
            SceneBuilder?.Invoke(index);
        }
    }

    // Awake once when first active in the scene, then OnEnable/OnDisable as enabled-and-active changes.
    internal static void Sync(Component c)
    {
        if (c.destroyed) return;
        bool live = c.go.Live;
        if (live && !c.awoken)
        {
            c.awoken = true;
            woken.Add(c);
            Call(c, "Awake");
            if (c.destroyed) return;
            live = c.go.Live;
        }
        bool on = live && c.IsOn;
        if (on != c.enabledCalled)
        {
            c.enabledCalled = on;
            if (on && !c.started) pendingStart.Add(c);
            Call(c, on ? "OnEnable" : "OnDisable");
        }
        if (!live && c is MonoBehaviour mb) StopCoroutines(mb);
    }

    internal static void SyncTree(GameObject g)
    {
        foreach (var c in g.components.ToArray()) Sync(c);
        foreach (var t in g.transform.children.ToArray()) SyncTree(t.gameObject);
    }

    internal static void WakeAsset(ScriptableObject so) { assets.Add(so); Call(so, "Awake"); Call(so, "OnEnable"); }

    internal static void DestroyNow(Object o)
    {
        if (o is null || o.destroyed || o is Transform) return;
        if (o is GameObject g)
        {
            var all = new List<Component>();
            Collect(g, all);
            foreach (var c in all) if (c.enabledCalled) { c.enabledCalled = false; Call(c, "OnDisable"); }
            foreach (var c in all) if (c is MonoBehaviour mb) StopCoroutines(mb);
            foreach (var c in all) if (c.awoken) Call(c, "OnDestroy");
            var t = g.transform;
            (t.parentT?.children ?? (g.prefab ? prefabs : roots)).Remove(t);
            Forget(t);
            foreach (var c in all) woken.Remove(c);
            keep.Remove(g);
        }
        else if (o is Component c)
        {
            if (c.enabledCalled) { c.enabledCalled = false; Call(c, "OnDisable"); }
            if (c is MonoBehaviour mb) StopCoroutines(mb);
            if (c.awoken) Call(c, "OnDestroy");
            c.destroyed = true;
            c.go.components.Remove(c);
            woken.Remove(c);
        }
        else
        {
            if (o is ScriptableObject so) { Call(so, "OnDisable"); Call(so, "OnDestroy"); assets.Remove(so); }
            o.destroyed = true;
        }
    }
    static void Collect(GameObject g, List<Component> all) { all.AddRange(g.components); foreach (var t in g.transform.children) Collect(t.gameObject, all); }

    // Active scene objects in hierarchy order: roots in order, depth-first.
    internal static List<GameObject> ActiveObjects() { var l = new List<GameObject>(); foreach (var t in roots) Walk(t, l); return l; }
    static void Walk(Transform t, List<GameObject> l)
    {
        if (t.gameObject.destroyed || !t.gameObject.activeSelf) return;
        l.Add(t.gameObject);
        foreach (var c in t.children) Walk(c, l);
    }

    // Unity messages: found by name with no parameters in the script's class or its bases; exceptions are logged as Unity does.
    internal static void Call(Object o, string message)
    {
        var type = o.GetType();
        if (!messages.TryGetValue((type, message), out var m))
        {
            for (var b = type; m == null && !Serial.IsEngineBase(b); b = b.BaseType)
                m = b.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            messages[(type, message)] = m;
        }
        if (m == null) return;
        try { if (m.Invoke(o, BindingFlags.DoNotWrapExceptions, null, null, null) is IEnumerator e && o is MonoBehaviour mb) StartCoroutine(mb, e); }
        catch (Exception e) { LogException(e); }
    }

    internal static void LogException(Exception e)
    {
        var m = new System.Diagnostics.StackTrace(e).GetFrame(0)?.GetMethod();
        Print(e.GetType().Name + ": " + e.Message + (m == null ? "" : " (at " + m.DeclaringType?.Name + "." + m.Name + ")"));
    }

    internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
    {
        if (!owner.go.Live) { Print("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"); return null; }
        var co = new Coroutine { owner = owner, routine = routine };
        coroutines.Add(co);
        Step(co);
        return co;
    }

    // Runs the coroutine to its next yield and notes when it may resume.
    static void Step(Coroutine co)
    {
        bool more;
        try { more = co.routine.MoveNext(); }
        catch (Exception e) { LogException(e); more = false; }
        if (co.done) return;
        if (!more) { StopCoroutine(co); return; }
        object y = co.routine.Current;
        co.frame = frameCount;
        // Only WaitForSeconds delays the coroutine; any other yielded value, including another
        // Coroutine, resumes it on the next frame, while Unity waits for a yielded Coroutine to
        // finish.
        co.until = y is WaitForSeconds w ? timeD + w.seconds : double.NegativeInfinity;
    }

    internal static void StopCoroutine(Coroutine co) { if (co != null) { co.done = true; coroutines.Remove(co); } }
    internal static void StopCoroutines(MonoBehaviour owner)
    {
        foreach (var co in coroutines.ToArray()) if (ReferenceEquals(co.owner, owner)) StopCoroutine(co);
    }
}

public static class Time
{
    public static float time => (float)EngineHost.timeD;
    public static float unscaledTime => (float)EngineHost.unscaledD;
    public static float deltaTime { get; internal set; }
    public static float unscaledDeltaTime { get; internal set; }
    public static float timeScale { get; set; } = 1f;
}

public static class Application
{
    /// <summary>
    /// A folder under the system temp path, not the per-application folder Unity picks for each
    /// platform.
    /// </summary>
    public static string persistentDataPath { get; internal set; } = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "UnityStandIn")).FullName;
}

public static class Debug
{
    public static void Log(object message) => EngineHost.Print(message?.ToString() ?? "Null");
}

public static class Screen
{
    /// <summary>
    /// Stays at these sizes until the host sets them, where Unity reports the real screen or window
    /// size.
    /// </summary>
    public static int width { get; internal set; } = 1920;
    public static int height { get; internal set; } = 1080;
}

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
public struct Touch { public int fingerId; public Vector2 position; public TouchPhase phase; }

public static class Input
{
    internal static Touch[] touches = Array.Empty<Touch>();
    internal static Vector3 mouse;
    public static int touchCount => touches.Length;
    public static Touch GetTouch(int index) => touches[index];
    // Mirrors the first touch, and keeps its last position after release, as Unity does on phones.
    public static Vector3 mousePosition => mouse;
}

public static class Random
{
    public static int Range(int minInclusive, int maxExclusive) => minInclusive >= maxExclusive ? minInclusive : EngineHost.random.Next(minInclusive, maxExclusive);
    public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)EngineHost.random.NextDouble() * (maxInclusive - minInclusive);
}

public static class QualitySettings
{
    internal static int level;
    /// <summary>
    /// Only stores the index and applies no settings, while Unity switches the rendering settings
    /// to that level.
    /// </summary>
    public static void SetQualityLevel(int index) => level = index;
    public static int GetQualityLevel() => level;
}

public static class LayerMask
{
    internal static string[] names = Defaults();
    internal static string[] Defaults()
    {
        var n = new string[32];
        n[0] = "Default"; n[1] = "TransparentFX"; n[2] = "Ignore Raycast"; n[4] = "Water"; n[5] = "UI";
        return n;
    }
    public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
    public static int GetMask(params string[] layerNames) => layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (m, l) => m | 1 << l);
}
