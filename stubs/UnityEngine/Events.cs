// Plain stand-in for the Unity engine: UnityEvents with runtime listeners (kept out of serialization, so copies start with none).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events;

public delegate void UnityAction();
public delegate void UnityAction<T0>(T0 arg0);

[Serializable]
public abstract class UnityEventBase
{
    // Listeners on a destroyed Object are skipped, as in Unity.
    protected static bool Alive(Delegate d) => d.Target is not Object o || o;
}

[Serializable]
public class UnityEvent : UnityEventBase
{
    [NonSerialized] readonly List<UnityAction> calls = new();
    public void AddListener(UnityAction call) => calls.Add(call);
    public void RemoveListener(UnityAction call) => calls.Remove(call);
    public void RemoveAllListeners() => calls.Clear();
    public void Invoke() { foreach (var c in calls.ToArray()) if (Alive(c)) c(); }
}

[Serializable]
public class UnityEvent<T0> : UnityEventBase
{
    [NonSerialized] readonly List<UnityAction<T0>> calls = new();
    public void AddListener(UnityAction<T0> call) => calls.Add(call);
    public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);
    public void RemoveAllListeners() => calls.Clear();
    public void Invoke(T0 arg0) { foreach (var c in calls.ToArray()) if (Alive(c)) c(arg0); }
}
