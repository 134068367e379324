using UnityEngine;

/// <summary>
/// Base of everything the inventory holds; the item id is what the inventory file stores.
/// </summary>
[CreateAssetMenu(menuName = "Inventory/Item")]
public class Item : ScriptableObject
{
    public Sprite icon;
    public bool showInInventory = true;
    public int value;

    [SerializeField]
    private int itemID;

    public int GetItemID()
    {
        return itemID;
    }

    public virtual void Use()
    {
        Debug.Log("Using " + name);
    }
}
