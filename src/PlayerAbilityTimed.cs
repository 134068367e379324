using UnityEngine;

/// <summary>
/// An ability that lasts its Duration stat: its caster raises onStart when it is triggered and onEnd
/// when the duration has passed, which is where the upgrades act.
/// </summary>
[CreateAssetMenu(menuName = "Abilities2.0/TimedAbility")]
public class PlayerAbilityTimed : PlayerAbility
{
    private PlayerAbilityCasterTimed caster;

    /// <summary>
    /// The stat modifiers of an earlier hero are dropped first, so each stat upgrade counts once.
    /// </summary>
    public override void Initialize(GameObject obj)
    {
        for (int i = 0; i < stats.Count; i++)
        {
            stats[i].ClearModifiers();
        }

        for (int i = 0; i < upgrades.Count; i++)
        {
            PlayerAbilityUpgradeStat statUpgrade = upgrades[i] as PlayerAbilityUpgradeStat;
            if (statUpgrade != null)
            {
                statUpgrade.Initialize(this);
            }
        }

        caster = obj.GetComponent<PlayerAbilityCasterTimed>();
        if (caster == null)
        {
            caster = obj.AddComponent<PlayerAbilityCasterTimed>();
        }

        for (int i = 0; i < upgrades.Count; i++)
        {
            upgrades[i].Initialize(this, caster);
        }
    }

    public override void TriggerAbility()
    {
        float duration = 0;
        for (int i = 0; i < stats.Count; i++)
        {
            if (stats[i].abilityStat.name == Constants.DURATIONSTAT)
            {
                duration = stats[i].GetValue();
            }
        }

        caster.Cast(duration);
    }

    public override string GetMainStat()
    {
        return GetStatLine(0);
    }

    public override string GetSecondStat()
    {
        return GetStatLine(1);
    }

    public override string GetThirdStat()
    {
        return GetStatLine(2);
    }

    public override string GetFourthStat()
    {
        return GetStatLine(3);
    }

    private string GetStatLine(int index)
    {
        if (index >= stats.Count)
        {
            return null;
        }

        return stats[index].abilityStat.name + ": " + startHighlighter + stats[index].GetValue() + endHighlighter;
    }
}
