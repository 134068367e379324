using UnityEngine;

/// <summary>
/// Names one kind of ability stat; the asset's name is one of the stat names in Constants.
/// </summary>
[CreateAssetMenu(menuName = "Abilities2.0/Stat")]
public class AbilityStat : ScriptableObject
{
}
