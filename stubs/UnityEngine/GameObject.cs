// Plain stand-in for the Unity engine: GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new();
    internal bool activeFlag = true, prefab;

    public GameObject() : this("New Game Object") { }
    public GameObject(string name) : this(name, true) { }
    internal GameObject(string name, bool sceneRoot)
    {
        this.name = name;
        Attach(new Transform());
        if (sceneRoot) EngineHost.roots.Add(transform);
    }

    /// <summary>
    /// Any string is accepted, while Unity throws when a tag that is not defined in the project's
    /// tag list is set.
    /// </summary>
    public string tag { get; set; } = "Untagged";
    public int layer { get; set; }
    public Transform transform => (Transform)components[0];
    public GameObject gameObject => this;
    public bool activeSelf => activeFlag;
    public bool activeInHierarchy => activeFlag && (transform.parentT is null || transform.parentT.gameObject.activeInHierarchy);
    internal bool Live => !prefab && !destroyed && activeInHierarchy;

    public void SetActive(bool value) { if (activeFlag != value) { activeFlag = value; EngineHost.SyncTree(this); } }

    public bool CompareTag(string t) => tag == t;

    internal void Attach(Component c) { c.go = this; components.Add(c); }
    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public Component AddComponent(Type type)
    {
        var c = (Component)Activator.CreateInstance(type, true);
        Attach(c);
        EngineHost.Sync(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
    public T[] GetComponents<T>() => components.OfType<T>().ToArray();

    // Only active objects, depth-first from this one.
    public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
    public T[] GetComponentsInChildren<T>() { var l = new List<T>(); Collect(this, l); return l.ToArray(); }
    static void Collect<T>(GameObject g, List<T> l)
    {
        if (!g.activeInHierarchy) return;
        l.AddRange(g.components.OfType<T>());
        foreach (var ch in g.transform.children) Collect(ch.gameObject, l);
    }

    public T GetComponentInParent<T>()
    {
        for (var t = transform; t is not null; t = t.parentT)
            if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent<T>() is T x) return x;
        return default;
    }

    /// <summary>
    /// A tag that is not defined gives an empty array here, while Unity throws for it.
    /// </summary>
    public static GameObject[] FindGameObjectsWithTag(string tag) =>
        EngineHost.ActiveObjects().FindAll(g => g.tag == tag).ToArray();
}

public class Component : Object
{
    internal GameObject go;
    internal bool awoken, enabledCalled, started;

    public GameObject gameObject => go;
    public Transform transform => go.transform;
    public string tag { get => go.tag; set => go.tag = value; }
    public override string name { get => go.name; set => go.name = value; }
    public bool CompareTag(string t) => go.CompareTag(t);
    public T GetComponent<T>() => go.GetComponent<T>();
    public Component GetComponent(Type type) => go.GetComponent(type);
    public T[] GetComponents<T>() => go.GetComponents<T>();
    public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
    public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
    public T GetComponentInParent<T>() => go.GetComponentInParent<T>();

    internal virtual bool IsOn => true;
    internal virtual void EngineTick() { }
}

public class Behaviour : Component
{
    internal bool enabledFlag = true;
    public bool enabled { get => enabledFlag; set { if (enabledFlag != value) { enabledFlag = value; EngineHost.Sync(this); } } }
    public bool isActiveAndEnabled => enabledFlag && go.activeInHierarchy;
    internal override bool IsOn => enabledFlag;
}

public class MonoBehaviour : Behaviour
{
    public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);
    public void StopAllCoroutines() => EngineHost.StopCoroutines(this);
}

public class ScriptableObject : Object
{
    public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
    public static ScriptableObject CreateInstance(Type type)
    {
        var so = (ScriptableObject)Activator.CreateInstance(type, true);
        EngineHost.WakeAsset(so);
        return so;
    }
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
    internal int frame;
    internal double until;
}

public class Transform : Component
{
    internal Transform parentT;
    internal readonly List<Transform> children = new();

    public Vector3 localPosition { get; set; }
    public Quaternion localRotation { get; set; } = Quaternion.identity;
    public Vector3 localScale { get; set; } = Vector3.one;

    // Scale is kept but left out of the position math.
    public Vector3 position
    {
        get => parentT is null ? localPosition : parentT.TransformPoint(localPosition);
        set => localPosition = parentT is null ? value : parentT.InverseTransformPoint(value);
    }
    public Quaternion rotation
    {
        get => parentT is null ? localRotation : parentT.rotation * localRotation;
        set => localRotation = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value;
    }
    public Vector3 TransformPoint(Vector3 p) => position + rotation * p;
    public Vector3 InverseTransformPoint(Vector3 p) => Quaternion.Inverse(rotation) * (p - position);
    public Vector3 forward => rotation * Vector3.forward;
    public Vector3 right => rotation * Vector3.right;
    public Vector3 up => rotation * Vector3.up;

    public Transform root => parentT is null ? this : parentT.root;
    public int childCount => children.Count;
    /// <summary>
    /// An index out of range throws ArgumentOutOfRangeException from the list, where Unity throws a
    /// UnityException saying the child is out of bounds.
    /// </summary>
    public Transform GetChild(int index) => children[index];

    List<Transform> Siblings => parentT?.children ?? (go.prefab ? EngineHost.prefabs : EngineHost.roots);
    public int GetSiblingIndex() => Siblings.IndexOf(this);
    public void SetSiblingIndex(int index) { var s = Siblings; s.Remove(this); s.Insert(Math.Clamp(index, 0, s.Count), this); }

    public Transform parent { get => parentT; set => SetParent(value); }
    public void SetParent(Transform p) => SetParent(p, true);
    public void SetParent(Transform p, bool worldPositionStays)
    {
        Vector3 wp = position;
        Quaternion wr = rotation;
        Siblings.Remove(this);
        Attach(p);
        if (worldPositionStays) { position = wp; rotation = wr; }
        EngineHost.SyncTree(go);
    }

    // Puts this transform under p (or at the scene root); under a prefab it becomes part of the prefab.
    internal void Attach(Transform p, bool prefab = false)
    {
        parentT = p;
        MarkPrefab(this, prefab || p is not null && p.go.prefab);
        Siblings.Add(this);
    }
    static void MarkPrefab(Transform t, bool prefab) { t.go.prefab = prefab; foreach (var c in t.children) MarkPrefab(c, prefab); }
}
