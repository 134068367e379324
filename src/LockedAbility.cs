/*
 * An ability asset, creatable from the Abilities menu, whose Initialize and TriggerAbility do
 * nothing.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Abilities/LockedAbility")]
public class LockedAbility : Ability
{
    public override void Initialize(GameObject obj)
    {
    }

    public override void TriggerAbility()
    {
    }
}
