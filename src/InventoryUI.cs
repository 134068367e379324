/*
 * Mirrors the inventory list into its child slots: slot i shows item i, later slots are cleared,
 * and the whole list is redrawn on each inventory change.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryUI : MonoBehaviour
{
    private Inventory inventory;

    private InventorySlot[] slots;

    void Start()
    {
        slots = GetComponentsInChildren<InventorySlot>();
        inventory = Inventory.instance;
        inventory.onItemChangedCallback += UpdateUI;
        UpdateUI();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void UpdateUI()
    {
        for (int i = 0; i < slots.Length; i++)
        {
            // Items beyond the slot count aren't shown, so with 20 slots and 22 items the last two
            // stay hidden.
            if (i < inventory.items.Count)
            {
                slots[i].AddItem(inventory.items[i]);
            }
            else
            {
                slots[i].ClearSlot();
            }
        }
    }
}
