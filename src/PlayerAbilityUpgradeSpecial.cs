/*
 * Base for special upgrades. It returns null for all three stat lines and does nothing in
 * Initialize, so subclasses override only what they need.
 */
using UnityEngine;

public class PlayerAbilityUpgradeSpecial : PlayerAblityUpgrade
{
    public override string GetMainStat()
    {
        return null;
    }
    public override string GetSecondStat()
    {
        return null;
    }
    public override string GetThirdStat()
    {
        return null;
    }
    public override void Initialize(PlayerAbility ability, PlayerAbilityCaster caster)
    {
        
    }
}
