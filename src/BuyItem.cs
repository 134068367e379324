/*
 * Confirmation panel for buying a random item for a chosen equipment slot. ShopSlot fills it
 * through AddRandomItemType with the slot, price and sprite. BuyRandomItem then asks AllItems for
 * a random item matching the Player's level and that slot, and takes the gold and adds the item to
 * the Inventory only if an item comes back.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyItem : MonoBehaviour
{

    [SerializeField]     
    Text itemType;
    [SerializeField]
    Text valueAmount;
    [SerializeField]
    Image itemImage;
    [SerializeField]
    AllItems allItems;


    EquipmentSlot equipmentSlot;
    int itemCost;
    public void AddRandomItemType(EquipmentSlot equipmentSlot, int value,Sprite itemSprite)
    {
        this.equipmentSlot = equipmentSlot;
        this.itemCost = value;
        itemImage.sprite = itemSprite;
        valueAmount.text = itemCost.ToString();
        itemType.text = equipmentSlot.ToString();
    }

    public void BuyRandomItem()
    {
        Player player = FindObjectOfType<Player>();
        int playerLevel = player.GetPlayerLevel();

        Item tempItem =allItems.GetRandomItem(playerLevel, equipmentSlot);
        if(tempItem != null)
        {
            Inventory.instance.ReduceGoldBy(itemCost);
            Inventory.instance.Add(tempItem);
        }
    }
}
