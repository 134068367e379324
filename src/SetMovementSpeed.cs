/*
 * Drives the NavMeshAgent speed of a hero that has PlayerStats. After a short delay it derives a
 * speed from the movement speed stat. Then, every three seconds, it scans for enemies, using that
 * speed when one is near and a separate constant speed otherwise. The stun, story and direct
 * setters change the speed between scans.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class SetMovementSpeed : MonoBehaviour {

	PlayerStats myStats;
    float movementSpeedModifier;
    private bool isStunned;

    [SerializeField]
    private float baseMovementSpeed = 1;
    [SerializeField]
    private float speedWhenNoEnemyNear = 2.5f;

    private NavMeshAgent agent;
    private bool enemyNearby;
    private int enemyChaseRange = 25;
    private float calculatedMoveSpeed;

    void Start() {
        agent = GetComponent<NavMeshAgent>();
        myStats = GetComponent<PlayerStats>();
        if (myStats != null) {
            // Without PlayerStats no coroutine starts, so calculatedMoveSpeed stays 0 and only the
            // setters change the speed.
            StartCoroutine(StartWithDelay());
        }
    }

    public float GetMovementSpeed() {
        return calculatedMoveSpeed;
    }

    public void SetMovmentSpeed(float speed) {
        agent.speed = speed;
    }

    public void SetStoryMovementSpeed(float speed) {
        // Stopping the coroutines ends the enemy scan, so it can no longer override this speed.
        StopAllCoroutines();
        agent.speed = speed;
        agent.isStopped = false;
    }

    public void ResetToBaseMovementSpeed() {
        if(agent != null)
            agent.speed = calculatedMoveSpeed;
    }

    public void DisableStun() {
        isStunned = false;
    }

    public void StunPlayer() {
        isStunned = true;
        agent.speed = 0;
    }

    public bool IsPlayerStunned() {
        return isStunned;
    }
    
    public void EnemysNearby() {
        // This speed lasts until the next scan, which may switch back to the no-enemy speed.
        agent.speed = calculatedMoveSpeed;
        enemyNearby = true;
    }

    private IEnumerator StartWithDelay() {
        // Resumes a tenth of a second later, after the first frame's Start calls, including
        // PlayerStats.Start, which applies the level bonuses.
        yield return new WaitForSeconds(0.1f);
        if (myStats != null) {
            movementSpeedModifier = myStats.movementSpeedModifier.GetValue();
            // The modifier is a percentage: base 1 with a modifier of 20 gives 1 + 1 * 0.2 = 1.2.
            calculatedMoveSpeed = baseMovementSpeed + (baseMovementSpeed * (movementSpeedModifier / 100));
            agent.speed = calculatedMoveSpeed;
            StartCoroutine(SearchForEnemysAndSetMovespeed());
        }
    }

    IEnumerator SearchForEnemysAndSetMovespeed() {
        while (!myStats.isDead) {
            if (isStunned) {
                // A stunned hero waits an extra three seconds before scanning.
                yield return new WaitForSeconds(3);
            }

            // The radius is the chase range plus 2, so 27 units.
            Collider[] colliders = Physics.OverlapSphere(transform.position, enemyChaseRange + 2);
            for (int j = 0; j < colliders.Length; j++) {
                // Triggers, and colliders without a Rigidbody or EnemyHealth, are skipped; the
                // first collider with both sets the flag and ends the scan.
                if (colliders[j].isTrigger) {
                    enemyNearby = false;
                }
                else {
                    Rigidbody target = colliders[j].GetComponent<Rigidbody>();
                    if (!target) {
                        enemyNearby = false;
                    }
                    else {
                        EnemyHealth enemyTarget = target.GetComponent<EnemyHealth>();
                        if (!enemyTarget) {
                            enemyNearby = false;
                        }
                        else {
                            if (!isStunned) {
                                agent.speed = calculatedMoveSpeed;
                            }
                            enemyNearby = true;
                            break;
                        }
                    }
                }
            }

            if (!enemyNearby && !isStunned) {
                // Without an enemy nearby the fixed faster speed overrides the stat speed; a
                // stun's zero stays until DisableStun.
                agent.speed = speedWhenNoEnemyNear;
            }
            yield return new WaitForSeconds(3);
        }
    }
}
