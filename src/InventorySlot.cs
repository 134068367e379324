/*
 * Displays one inventory item's icon and can open that item in WeaponPanel or ShopPanel.
 * InventoryUI fills and clears it. Both show methods cast the item to Equipment and do nothing on
 * an empty slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventorySlot : MonoBehaviour
{
    public Image icon;
    public bool equiped;

    private Item item;

    public Item GetItem()
    {
        return item;
    }

    public void AddItem(Item newItem)
    {
        item = newItem;

        icon.sprite = item.icon;
        icon.enabled = true;
    }

    public void ClearSlot()
    {
        item = null;

        icon.sprite = null;
        // Disabling the image hides an empty slot instead of drawing a blank sprite.
        icon.enabled = false;
    }

    public void ShowItem()
    {
        if (item!=null)
        {
            WeaponPanel.instance.AddItem((Equipment)item, equiped);
            WeaponPanel.instance.GetComponent<Canvas>().enabled = true;
        }
    }

    public void ShowInShopPanel()
    {
        if (item != null)
        {
            ShopPanel.instance.AddItem((Equipment)item);
            ShopPanel.instance.GetComponent<Canvas>().enabled = true;
        }
    }
}
