/*
 * Special upgrade that makes an explosion when the caster's start or end event fires, or both.
 * Initialize subscribes only when the upgrade has at least one level. Each explosion spawns a
 * particle effect sized to explosionRadius, then damages each EnemyHealth in that sphere once with
 * the player's power scaled by a percentage. characterStats must be found in Initialize before any
 * explosion can work out damage.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Abilities2.0/SpecialUpgrade/ExlodeUpgrade")]
public class PlayerAbilityUpgradeExplode : PlayerAbilityUpgradeSpecial
{
    [Header("Explode")]
    [SerializeField] private bool explodeOnStart;
    [SerializeField] private bool explodeOnEnd;
    [SerializeField] private GameObject TeleportDamagePrefab;
    [SerializeField] private int explosionRadius;
    [SerializeField] private float damageMultiplierInPercent;

    Vector3 position;

    private CharacterStats characterStats;

    public override string GetMainStat()
    {
        // Produces text such as "Damage: " followed by the highlighted 150 and then "%".
        return Constants.DAMAGESTAT + ": "+ startHighlighter + damageMultiplierInPercent.ToString() + endHighlighter +"%";
    }
    public override string GetSecondStat()
    {
        return Constants.RADIUSSTAT + ": " + startHighlighter + explosionRadius.ToString() + endHighlighter + " meter";
    }

    public override void Initialize(PlayerAbility ability, PlayerAbilityCaster caster)
    {
        characterStats = caster.GetComponentInParent<CharacterStats>();
        // A missing CharacterStats is only logged, and the events are still subscribed below.
        if(characterStats == null)
        {
            Debug.Log(this.name + " didnt finde characterStats");
        }

        if (explodeOnStart)
        {
            // Level 0 means the upgrade has not been bought, so no explosion is hooked up.
            if(upgradeLevel != 0)
            {
                caster.onStart += Explode;
            }
        }

        if (explodeOnEnd)
        {
            if (upgradeLevel != 0)
            {
                caster.onEnd += Explode;
            }
        }

    }

    private void Explode(Vector3 lokation)
    {
        position = lokation;

        GameObject spawnedEffekt = Instantiate(TeleportDamagePrefab, position, TeleportDamagePrefab.transform.rotation);
        var shapeModule = spawnedEffekt.GetComponent<ParticleSystem>().shape;

        // The particle shape radius is set to the damage radius, so the effect covers the area
        // that takes damage.
        shapeModule.radius = explosionRadius;

        spawnedEffekt.GetComponent<ParticleSystem>().Play();

        // Every non-trigger collider in the sphere is visited; an enemy whose Rigidbody carries
        // several solid colliders takes the damage once.
        Collider[] hitColliders = Physics.OverlapSphere(position, explosionRadius);
        List<EnemyHealth> damagedEnemies = new List<EnemyHealth>();
        int i = 0;
        while (i < hitColliders.Length)
        {
            if (hitColliders[i].isTrigger)
            {
                i++;
                continue;
            }

            Rigidbody rigidbody = hitColliders[i].GetComponent<Rigidbody>();
            if (!rigidbody)
            {
                i++;
                continue;
            }

            EnemyHealth enemyHealth = rigidbody.GetComponent<EnemyHealth>();
            // damagedEnemies is the reason repeated hits on the same EnemyHealth are ignored.
            if (!enemyHealth || damagedEnemies.Contains(enemyHealth))
            {
                i++;
                continue;
            }

            enemyHealth.TakeDamage(CalculateDamage());
            damagedEnemies.Add(enemyHealth);

            i++;
        }
    }

    private int CalculateDamage()
    {
        // Power is scaled by the percentage and then truncated. For example, power 50 at 150%
        // gives 75, and 33.3 becomes 33.
        return (int)(characterStats.power.GetValue() * (damageMultiplierInPercent / 100f));
    }
}
