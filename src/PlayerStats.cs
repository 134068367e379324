/*
 * Adds level-based and equipment-based modifiers on top of the shared character stats of a hero.
 */
using UnityEngine;

public class PlayerStats : CharacterStats {

    [Header("Player Stats")]
    [SerializeField]
    private int healthPerLevel;
    [SerializeField]
    private int powerPerLevel;

    public override void Awake() {
        base.Awake();
        // Subscribed in Awake so the handler is in place before any Start runs; EquipmentManager
        // must sit on the same object.
        GetComponent<EquipmentManager>().onEquipmentChanged += OnEquipmentChanged;
    }

    public override void Start() {
        // base.Start must run first because it reads playerLevel, and health is set last so it
        // starts at the raised maximum.
        base.Start();
        AddLevelModifiers();
        SetInitialHealth();
    }

    void AddLevelModifiers() {
        // For example, healthPerLevel 10 at level 3 adds 30 to maxHealth.
        int healthModifer = healthPerLevel * playerLevel;
        int powerModifer = powerPerLevel * playerLevel;
        maxHealth.AddModifier(healthModifer);
        power.AddModifier(powerModifer);
    }

    void OnEquipmentChanged(Equipment newEquipment, Equipment oldEquipment) {

        // A null argument is skipped, so this handles adding, removing or swapping an item.
        if (newEquipment != null) {
            power.AddModifier(newEquipment.powerModifier);
            armor.AddModifier(newEquipment.armorModifier);
            movementSpeedModifier.AddModifier(newEquipment.movementSpeedModifier);
            attackSpeedModifier.AddModifier(newEquipment.attackSpeedModifier);
            lifeLeech.AddModifier(newEquipment.lifeLeech);
        }
        if (oldEquipment != null) {
            power.RemoveModifier(oldEquipment.powerModifier);
            armor.RemoveModifier(oldEquipment.armorModifier);
            movementSpeedModifier.RemoveModifier(oldEquipment.movementSpeedModifier);
            attackSpeedModifier.RemoveModifier(oldEquipment.attackSpeedModifier);
            lifeLeech.RemoveModifier(oldEquipment.lifeLeech);
        }
    }
}
