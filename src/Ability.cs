using UnityEngine;

/// <summary>
/// Base of an ability asset: set up on a hero, then triggered.
/// </summary>
public abstract class Ability : ScriptableObject
{
    public abstract void Initialize(GameObject obj);

    public abstract void TriggerAbility();
}
