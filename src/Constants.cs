/*
 * Stat-name strings. PlayerAbilityUpgradeStat compares an ability stat's name with them to choose
 * the label and unit, and stat texts use them as label prefixes.
 */
using UnityEngine;

public static class Constants
{
    public static string DAMAGESTAT = "Damage";
    public static string RADIUSSTAT = "Radius";
    public static string DURATIONSTAT = "Duration";
    public static string COOLDOWNSTAT = "Cooldown";
    public static string SHOOTRATE = "Shootrate";
    public static string PROJECTILE = "Projectiles";
    public static string SLOW = "Slow";
    public static string MOVESPEEDPERCENT = "Movespeed";
}
