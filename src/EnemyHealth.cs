using UnityEngine;

/// <summary>
/// An enemy's health; at zero the enemy dies once and is destroyed.
/// </summary>
public class EnemyHealth : MonoBehaviour
{
    [SerializeField]
    private int startingHealth = 100;

    public int currentHealth { get; private set; }

    public bool isDead { get; private set; }

    private void Awake()
    {
        currentHealth = startingHealth;
    }

    public void TakeDamage(int amount)
    {
        if (isDead)
        {
            return;
        }

        currentHealth -= amount;

        if (currentHealth <= 0)
        {
            isDead = true;
            Debug.Log(name + " died");
            Destroy(gameObject);
        }
    }
}
