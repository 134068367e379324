/// <summary>
/// The value is the index of the slot in EquipmentManager and of its EquipmentSlotUI.
/// </summary>
public enum EquipmentSlot { Weapon, Armor, Boots, Ring }
