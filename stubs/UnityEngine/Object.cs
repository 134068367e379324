// Plain stand-in for the Unity engine: Object with Unity's null rules, Instantiate, Destroy, scene searches and field copying.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine;

public class Object
{
    static int nextId = System.Random.Shared.Next(1 << 20); // ids change between sessions, as Unity's do
    readonly int id = ++nextId;
    string objName = "";
    internal bool destroyed;

    public virtual string name { get => objName; set => objName = value; }
    public int GetInstanceID() => id;
    public override string ToString() => name + " (" + GetType().FullName + ")";
    public override bool Equals(object other) => other is Object o ? ReferenceEquals(this, o) : other is null && destroyed;
    public override int GetHashCode() => id;

    static bool Alive(Object o) => o is not null && !o.destroyed;
    public static implicit operator bool(Object o) => Alive(o);
    public static bool operator ==(Object a, Object b) => !Alive(a) || !Alive(b) ? !Alive(a) && !Alive(b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);

    public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, default, default);
    public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false, default, default);
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, true, position, rotation);

    static Object Clone(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
    {
        if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
        // A ScriptableObject fails the Component cast here and throws InvalidCastException, while
        // Unity's Instantiate copies ScriptableObjects as well.
        var src = original as GameObject ?? ((Component)original).gameObject;
        var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        var go = CloneTree(src, map);
        foreach (var kv in map)
            if (kv.Key is Component c && c is not Transform) Serial.CopyFields(c, kv.Value, map, 0);
        go.name = src.name + "(Clone)";
        go.transform.Attach(parent);
        if (placed) { go.transform.position = position; go.transform.rotation = rotation; }
        EngineHost.SyncTree(go);
        return original is GameObject ? go : (Object)map[original];
    }

    static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
    {
        var go = new GameObject(src.name, false) { tag = src.tag, layer = src.layer };
        go.activeFlag = src.activeSelf;
        Transform s = src.transform, t = go.transform;
        map[src] = go; map[s] = t;
        t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
        foreach (var c in src.components)
        {
            if (c is Transform) continue;
            var n = (Component)Activator.CreateInstance(c.GetType(), true);
            if (c is Behaviour b) ((Behaviour)n).enabledFlag = b.enabledFlag;
            go.Attach(n);
            map[c] = n;
        }
        foreach (var child in s.children)
        {
            var ct = CloneTree(child.gameObject, map).transform;
            ct.parentT = t;
            t.children.Add(ct);
        }
        return go;
    }

    public static void Destroy(Object obj) => Destroy(obj, 0f);
    public static void Destroy(Object obj, float t)
    {
        if (Alive(obj)) EngineHost.destroyQueue.Add((obj, EngineHost.timeD + t));
    }

    public static void DontDestroyOnLoad(Object target)
    {
        var go = target as GameObject ?? (target as Component)?.gameObject;
        // A child object keeps its whole root here, while Unity applies DontDestroyOnLoad only to
        // root objects and logs a warning for any other.
        if (go is not null) EngineHost.keep.Add(go.transform.root.gameObject);
    }

    public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

    public static T[] FindObjectsOfType<T>() where T : Object
    {
        var list = new List<T>();
        foreach (var so in EngineHost.assets) if (so is T x && !so.destroyed) list.Add(x);
        foreach (var go in EngineHost.ActiveObjects())
        {
            if (go is T g) list.Add(g);
            foreach (var c in go.components) if (c is T x) list.Add(x);
        }
        return list.ToArray();
    }
}

// Unity's serialization rules, shared by Instantiate and JsonUtility.
static class Serial
{
    static readonly Dictionary<Type, FieldInfo[]> cache = new();
    const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    internal static bool IsEngineBase(Type t) => t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component)
        || t == typeof(ScriptableObject) || t == typeof(Object) || t == typeof(object) || t == typeof(ValueType);

    internal static FieldInfo[] Fields(Type type)
    {
        if (cache.TryGetValue(type, out var cached)) return cached;
        var chain = new List<Type>();
        for (var b = type; b != null && !IsEngineBase(b); b = b.BaseType) chain.Insert(0, b);
        var list = new List<FieldInfo>();
        foreach (var b in chain)
            foreach (var f in b.GetFields(Declared))
                if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Supported(f.FieldType))
                    list.Add(f);
        return cache[type] = list.ToArray();
    }

    /// <summary>
    /// Any struct passes the value-type test, with or without [Serializable], while Unity
    /// serializes a custom struct field only when the struct carries that attribute.
    /// </summary>
    static bool Supported(Type t) =>
        !typeof(Delegate).IsAssignableFrom(t) && (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)
        || (t.IsArray && t.GetArrayRank() == 1 && Supported(t.GetElementType()))
        || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Supported(t.GetGenericArguments()[0]))
        || (t.IsClass && !t.IsAbstract && t.Assembly != typeof(object).Assembly && t.IsDefined(typeof(SerializableAttribute), false)));

    internal static object NewOf(Type t) =>
        t.IsValueType || t.GetConstructor(Declared, Type.EmptyTypes) != null ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

    internal static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
    {
        foreach (var f in Fields(src.GetType())) f.SetValue(dst, Copy(f.GetValue(src), f.FieldType, map, depth));
    }

    // Objects inside the copied hierarchy point at their copies; other values are copied deeply.
    static object Copy(object v, Type t, Dictionary<object, object> map, int depth)
    {
        if (v is null || v is string || t.IsValueType) return v;
        if (v is Object o) return map != null && map.TryGetValue(o, out var m) ? m : o;
        if (v is Array a)
        {
            var et = t.GetElementType();
            var n = Array.CreateInstance(et, a.Length);
            for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), et, map, depth), i);
            return n;
        }
        if (v is IList list)
        {
            var et = t.GetGenericArguments()[0];
            var n = (IList)Activator.CreateInstance(t);
            foreach (var e in list) n.Add(Copy(e, et, map, depth));
            return n;
        }
        if (depth >= 10) return null;
        var copy = NewOf(v.GetType());
        CopyFields(v, copy, map, depth + 1);
        return copy;
    }
}

[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
public sealed class HideInInspector : Attribute { }
public sealed class HeaderAttribute : Attribute
{
    public readonly string header;
    public HeaderAttribute(string header) { this.header = header; }
}
public sealed class CreateAssetMenuAttribute : Attribute
{
    public string menuName { get; set; }
}
