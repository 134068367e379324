using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every item of the game, looked up by id when a save file is read and drawn from by the shop.
/// </summary>
[CreateAssetMenu(menuName = "Inventory/AllItems")]
public class AllItems : ScriptableObject
{
    public List<Item> items = new List<Item>();

    public Item GetItem(int id)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].GetItemID() == id)
            {
                return items[i];
            }
        }
        return null;
    }

    /// <summary>
    /// A random equipment of the slot whose level is not above the player's, or null when there is
    /// none.
    /// </summary>
    public Item GetRandomItem(int playerLevel, EquipmentSlot slot)
    {
        List<Item> fittingItems = new List<Item>();
        for (int i = 0; i < items.Count; i++)
        {
            Equipment equipment = items[i] as Equipment;
            if (equipment != null && equipment.equipSlot == slot && equipment.level <= playerLevel)
            {
                fittingItems.Add(equipment);
            }
        }

        if (fittingItems.Count == 0)
        {
            return null;
        }
        return fittingItems[Random.Range(0, fittingItems.Count)];
    }
}
