/*
 * Upgrade that raises a single ability stat by a fixed base amount per level. GetMainStat builds a
 * label showing the current value and, below max level, the next value. The label and unit are
 * chosen by matching the stat's name against Constants. The stat is applied to an ability by the
 * single-argument Initialize. The override with a caster does nothing.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Abilities2.0/StatUpgrade")]
public class PlayerAbilityUpgradeStat : PlayerAblityUpgrade
{
    [Header("Stat")]
    public AbilityStats upgradeStat;

    public override string GetMainStat()
    {
        // Only an exact match counts as max level. A level above maxUpgradeLevel still shows a
        // next value.
        bool maxUpgrade = maxUpgradeLevel == upgradeLevel;

        string str;

        // The value grows linearly with level. For example, with base 0.5 at level 2, current is 1
        // and next is 1.5, giving "Duration: " with a highlighted 1, then ">>1.5 seconds".
        float currentStat =  upgradeLevel * upgradeStat.GetBaseAmount();
        float nextStat = (upgradeLevel + 1) * upgradeStat.GetBaseAmount();

        // The stat's name picks the branch. A name that matches no constant reaches the final else
        // and returns null.
        if (upgradeStat.abilityStat.name == Constants.DURATIONSTAT)
        {
            if (maxUpgrade)
            {
                str = Constants.DURATIONSTAT + ": " + startHighlighter + currentStat + endHighlighter + " seconds";
            }
            else
            {
                str = Constants.DURATIONSTAT + ": " + startHighlighter + currentStat + endHighlighter
                    + ">>"
                    + nextStat + " seconds";
            }
        }
        else if (upgradeStat.abilityStat.name == Constants.COOLDOWNSTAT)
        {
            if (maxUpgrade)
            {
                str = Constants.COOLDOWNSTAT + ": " + startHighlighter + currentStat + endHighlighter + " seconds";
            }
            else
            {
                str = Constants.COOLDOWNSTAT + ": " + startHighlighter + currentStat + endHighlighter
                    + ">>"
                    + nextStat + " seconds";
            }
        }
        else if (upgradeStat.abilityStat.name == Constants.DAMAGESTAT)
        {
            if (maxUpgrade)
            {
                str = Constants.DAMAGESTAT + ": " + startHighlighter + currentStat + endHighlighter + "%";
            }
            else
            {
                str = Constants.DAMAGESTAT + ": " + startHighlighter + currentStat + endHighlighter
                    + ">>"
                    + nextStat + "%";
            }
        }
        else if (upgradeStat.abilityStat.name == Constants.MOVESPEEDPERCENT)
        {
            if (maxUpgrade)
            {
                str = Constants.MOVESPEEDPERCENT + ": " + startHighlighter + currentStat + endHighlighter + "%";
            }
            else
            {
                str = Constants.MOVESPEEDPERCENT + ": " + startHighlighter + currentStat + endHighlighter
                    + ">>"
                    + nextStat + "%";
            }
        }
        else if (upgradeStat.abilityStat.name == Constants.PROJECTILE)
        {
            if (maxUpgrade)
            {
                str = Constants.PROJECTILE + ": " + startHighlighter + currentStat + endHighlighter;
            }
            else
            {
                str = Constants.PROJECTILE + ": " + startHighlighter + currentStat + endHighlighter
                    + ">>"
                    + nextStat;
            }
        }
        else if (upgradeStat.abilityStat.name == Constants.RADIUSSTAT)
        {
            if (maxUpgrade)
            {
                str = Constants.RADIUSSTAT + ": " + startHighlighter + currentStat + endHighlighter + " meter";
            }
            else
            {
                str = Constants.RADIUSSTAT + ": " + startHighlighter + currentStat + endHighlighter
                    + ">>"
                    + nextStat + " meter";
            }
        }
        else if (upgradeStat.abilityStat.name == Constants.SHOOTRATE)
        {
            if (maxUpgrade)
            {
                str = Constants.SHOOTRATE + ": " + startHighlighter + currentStat + endHighlighter;
            }
            else
            {
                str = Constants.SHOOTRATE + ": " + startHighlighter + currentStat + endHighlighter
                    + ">>"
                    + nextStat;
            }
        }
        else if (upgradeStat.abilityStat.name == Constants.SLOW)
        {
            if (maxUpgrade)
            {
                str = Constants.SLOW + ": " + startHighlighter + currentStat + endHighlighter + "%";
            }
            else
            {
                str = Constants.SLOW + ": " + startHighlighter + currentStat + endHighlighter
                    + ">>"
                    + nextStat + "%";
            }
        }
        else
        {
            str = null;
        }

        return str;
    }
    public override string GetSecondStat()
    {
        return null;
    }
    public override string GetThirdStat()
    {
        return null;
    }

    public float GetStatToIncrease()
    {
        // Gives the same linear total as currentStat in GetMainStat. Level 0 gives 0.
        return upgradeLevel * upgradeStat.GetBaseAmount();
    }

    /// <summary>
    /// Does nothing here. Stat upgrades are applied through the overload below.
    /// </summary>
    public override void Initialize(PlayerAbility ability, PlayerAbilityCaster caster)
    {
        
    }
    public void Initialize(PlayerAbility ability)
    {
        

        for (int i = 0; i < ability.stats.Count; i++)
        {
            // Stats are matched by reference on abilityStat. Every matching entry receives a
            // modifier, and each call to this method calls AddModifier again.
            if (ability.stats[i].abilityStat == upgradeStat.abilityStat)
            {
                // For example, base 5 at level 3 adds a modifier of 15.
                ability.stats[i].AddModifier(upgradeStat.GetBaseAmount() * upgradeLevel);
            }
        }
    }
}
