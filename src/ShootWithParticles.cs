using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// The hero's attack: walks to the targeted enemy until it is in range, then hits it with the
/// hero's power once every shot interval and heals by the hero's life leech.
/// </summary>
public class ShootWithParticles : MonoBehaviour
{
    [SerializeField]
    private float range = 6f;
    [SerializeField]
    private float timeBetweenShots = 1f;

    private CharacterStats stats;
    private NavMeshAgent agent;
    private ParticleSystem shotParticles;
    private Transform target;
    private float nextShotTime;

    private void Awake()
    {
        stats = GetComponent<CharacterStats>();
        agent = GetComponent<NavMeshAgent>();
        shotParticles = GetComponentInChildren<ParticleSystem>();
    }

    public void TryToShootAt(Transform enemy)
    {
        target = enemy;
    }

    public void StopShooting()
    {
        target = null;
    }

    private void Update()
    {
        // A destroyed enemy compares equal to null, which ends the attack.
        if (target == null)
        {
            return;
        }

        EnemyHealth enemyHealth = target.GetComponent<EnemyHealth>();
        if (enemyHealth == null || enemyHealth.isDead)
        {
            target = null;
            return;
        }

        if (Vector3.Distance(transform.position, target.position) > range)
        {
            agent.destination = target.position;
            agent.isStopped = false;
            return;
        }

        agent.isStopped = true;
        if (Time.time < nextShotTime)
        {
            return;
        }

        // The attack speed modifier is a percent: 25 shortens a 1 second interval to 0.75 seconds.
        nextShotTime = Time.time + timeBetweenShots * (1 - stats.attackSpeedModifier.GetValue() / 100f);

        int damage = stats.power.GetValue();
        enemyHealth.TakeDamage(damage);
        stats.Heal((int)(damage * (stats.lifeLeech.GetValue() / 100f)));

        if (shotParticles != null)
        {
            shotParticles.Play();
        }
    }
}
