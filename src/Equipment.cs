using UnityEngine;

/// <summary>
/// An item that goes into one equipment slot of the active hero and adds its modifiers to the
/// hero's stats.
/// </summary>
[CreateAssetMenu(menuName = "Inventory/Equipment")]
public class Equipment : Item
{
    public EquipmentSlot equipSlot;
    public int level;
    public int powerModifier;
    public int armorModifier;
    public int movementSpeedModifier;
    public int attackSpeedModifier;
    public int lifeLeech;

    /// <summary>
    /// The item leaves the inventory before it is equipped, so the item it replaces always finds
    /// room; an item the inventory no longer holds, such as one a drag already equipped, is not
    /// equipped again.
    /// </summary>
    public override void Use()
    {
        if (!Inventory.instance.items.Contains(this))
        {
            return;
        }
        base.Use();
        Inventory.instance.Remove(this);
        FindObjectOfType<EquipmentManager>().Equip(this);
    }

    public void UnEquip()
    {
        FindObjectOfType<EquipmentManager>().Unequip((int)equipSlot);
    }
}
