using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One stat of an ability: its kind, a base amount and the modifiers that stat upgrades add.
/// </summary>
[System.Serializable]
public class AbilityStats
{
    public AbilityStat abilityStat;

    [SerializeField]
    private float baseAmount;

    private List<float> modifiers = new List<float>();

    public float GetBaseAmount()
    {
        return baseAmount;
    }

    public float GetValue()
    {
        float value = baseAmount;
        for (int i = 0; i < modifiers.Count; i++)
        {
            value += modifiers[i];
        }
        return value;
    }

    public void AddModifier(float modifier)
    {
        modifiers.Add(modifier);
    }

    public void ClearModifiers()
    {
        modifiers.Clear();
    }
}
