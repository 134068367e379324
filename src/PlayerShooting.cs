using UnityEngine;

/// <summary>
/// Hitscan gun: each shot damages the first Shootable collider in range and shows a short line.
/// </summary>
public class PlayerShooting : MonoBehaviour {
    
    public int damagePerShot = 20;                  // The damage inflicted by each bullet.
    public float range = 10f;                      // The distance the gun can fire.
    public float timeBetweenBullets = 0.15f;        // The time between each shot.
    private float timer;                                    // A timer to determine when to fire.
    Ray shootRay = new Ray();                                   // A ray from the gun end forwards.
    RaycastHit shootHit;                                        // A raycast hit to get information about what was hit.
    private int shootableMask;                          // A layer mask so the raycast only hits things on the shootable layer.
    LineRenderer gunLine;                                   // Reference to the line renderer.
    float effectsDisplayTime = 0.5f;                // The proportion of the timeBetweenBullets that the effects will display for.

    void Awake() {
        shootableMask = LayerMask.GetMask("Shootable");
        gunLine = GetComponent<LineRenderer>();
    }

    void Update() {
        timer += Time.deltaTime;

        // If the timer has exceeded the proportion of timeBetweenBullets that the effects should be displayed for...
        if (timer >= timeBetweenBullets * effectsDisplayTime) {
            gunLine.enabled = false;
        }
    }

    public void Shoot(Vector3 shootdir) {
        timer = 0f;
        gunLine.enabled = true;
        gunLine.SetPosition(0, transform.position);

        shootRay.origin = transform.position;
        shootRay.direction = shootdir;
        
        if (Physics.Raycast(shootRay, out shootHit, range, shootableMask)) {
            EnemyHealth enemyHealth = shootHit.collider.GetComponent<EnemyHealth>();
            if (enemyHealth != null) {
                enemyHealth.TakeDamage(damagePerShot);
            }
            gunLine.SetPosition(1, shootHit.point);
        }
        else {
            // On a miss the line ends at the full range.
            gunLine.SetPosition(1, shootRay.origin + shootRay.direction * range);
        }
    }
}
