/*
 * Abstract caster that exposes start and end events carrying a world position, which upgrades
 * subscribe to.
 */
using UnityEngine;

public abstract class PlayerAbilityCaster : MonoBehaviour
{
    public abstract event OnStart onStart;
    public delegate void OnStart(Vector3 position);

    public abstract event OnEnd onEnd;
    public delegate void OnEnd(Vector3 position);
}
