using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop button for one slot type; opens the buy dialog only when the player can afford it.
/// </summary>
public class ShopSlot : MonoBehaviour
{
    [SerializeField]
    EquipmentSlot itemType;
    [SerializeField]
    int itemCost;
    [SerializeField]
    Sprite itemSprite;
    [SerializeField]
    GameObject buyItem;
    public void BuyItem()
    {
        // Affordability is checked here, but gold is only deducted once the purchase is confirmed
        // in BuyItem.
        bool enoughGold =  itemCost <= Inventory.instance.GetGOLD();
        if (enoughGold)
        {
            buyItem.GetComponent<BuyItem>().AddRandomItemType(itemType, itemCost, itemSprite);
            buyItem.SetActive(true);
        }
    }
}
