/*
 * Holds a character's health and stats, turns hits into health loss after an armor-based
 * percentage reduction, and marks the character dead at zero health. Start reads the level from
 * the Player on the same object and computes the reduction once, and subclasses set the starting
 * health. TakeDamage and Heal refresh the health bar image, and the two events report hits and
 * death.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterStats : MonoBehaviour {

    [Header("Character Stats")]
    public Stat maxHealth;
    public Stat power;
    public Stat armor;
    public Image healthImage;

    [Header("Spezial Stats")]
    public Stat movementSpeedModifier;
    public Stat attackSpeedModifier;
    public Stat lifeLeech;

    [HideInInspector]
    public bool damaged;
    [HideInInspector]
    public Animator anim;
    [HideInInspector]
    public ShootWithParticles playerShooting;
    [HideInInspector]
    public Player player;
    [HideInInspector]
    public int playerLevel;
    [HideInInspector]
    public bool isDead { get; protected set; }

    public int currentHealth { get; protected set; }
    private const int MAXREDUCTION = 20;
    private int armorToHaveMaxReduction;
    private float currentDamageReduction;

    public event System.Action OnHealthReachedZero;
    public event System.Action OnDamaged;

    public virtual void Awake() {

    }

    public virtual void Start() {
        anim = GetComponent<Animator>();
        playerShooting = GetComponentInChildren<ShootWithParticles>();
        player = GetComponent<Player>();
        // Player computes its level in its own Awake, which has already run by the time this Start
        // runs.
        playerLevel = player.GetPlayerLevel();
        CalculateDamageReductionInPercent();
    }

    public void SetInitialHealth() {
        currentHealth = maxHealth.GetValue();
    }

    public void TakeDamage(int damage) {

        damaged = true;
        // The reduction is truncated to whole points, and the clamp below stops a negative input
        // from adding health.
        damage -= (int)(damage * (currentDamageReduction / 100));
        damage = Mathf.Clamp(damage, 0, int.MaxValue);

        currentHealth -= damage;
        if(damage != 0 && OnDamaged != null) {
            OnDamaged();
        }
        healthImage.fillAmount = GetHealthInPercent();

        // Death runs before OnHealthReachedZero, so handlers already see isDead, and the isDead
        // check stops a later hit from repeating both.
        if (currentHealth <= 0 && !isDead) {
            Death();
            if(OnHealthReachedZero != null)
                OnHealthReachedZero();
        }
    }

    public float GetHealthInPercent() {
        return (float)currentHealth / maxHealth.GetValue();
    }

    public void Heal(int amount) {
        currentHealth += amount;
        currentHealth = Mathf.Clamp(currentHealth, 0, maxHealth.GetValue());
        healthImage.fillAmount = GetHealthInPercent();
    }

    void CalculateDamageReductionInPercent() {
        // Level 4 needs 15 armor for the 20 percent cap: armor 15 gives 15 * 20/15 = 20, so a hit
        // of 50 loses 10 and deals 40.
        armorToHaveMaxReduction = (3 * playerLevel) + 3;
        currentDamageReduction = armor.GetValue() * ((float)MAXREDUCTION / armorToHaveMaxReduction);
        currentDamageReduction = Mathf.Clamp(currentDamageReduction, 0, MAXREDUCTION);
    }

    void Death() {

        isDead = true;
        if (anim != null) {
            anim.SetTrigger("Die");
        }
        if (playerShooting != null) {
            playerShooting.enabled = false;
        }
    }

}
