/*
 * Holds the item list and gold of a scene-wide inventory, notifies listeners of changes and saves
 * both as JSON. Awake publishes the instance. Start builds the file path under
 * Application.persistentDataPath and loads, and OnDisable saves. On disk, items are stored only as
 * IDs. On load they are looked up again through AllItemsData and go through Add, so the normal
 * capacity rule applies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;


public class Inventory : MonoBehaviour
{
    public static Inventory instance;
    [SerializeField]
    private GameObject inventoryFullCanvas;

    public delegate void OnItemChanged();
    public OnItemChanged onItemChangedCallback;

    public delegate void OnGoldReset(int newGoldAmount);
    public OnGoldReset onGoldChange;

    private int GOLD;

    #region Save Inventory

    private string dataPath;
    private const string inventoryDataPath = "/Inventory";

    #endregion
    
    [SerializeField]
    private string inventoryFullText = "Warning: Inventory Full!";

    /// <summary>
    /// Capacity: IsInventoryFull and Add treat a count equal to this as full.
    /// </summary>
    public int space = 20;

    public List<Item> items = new List<Item>();

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        dataPath = Application.persistentDataPath + inventoryDataPath;
        Load();
    }

    private void OnDisable()
    {
        Save();
    }

    public void ReduceGoldBy(int goldReduction)
    {
        GOLD -= goldReduction;
        if (onGoldChange != null)
        {
            onGoldChange(GOLD);
        }
    }

    public void AddGOLD(int goldAmount)
    {
        GOLD += goldAmount;
        if (onGoldChange != null)
        {
            onGoldChange(GOLD);
        }
    }

    public int GetGOLD()
    {
        return GOLD;
    }

    public void ResetGold()
    {
        GOLD = 0;
        if (onGoldChange != null)
        {
            onGoldChange(GOLD);
        }
    }

    public bool IsInventoryFull()
    {
        return items.Count >= space;
    }

    public void Add(Item item)
    {
        // Items with showInInventory false are neither stored nor turned into gold.
        if (item.showInInventory)
        {
            if (items.Count >= space)
            {
                if (inventoryFullCanvas!=null)
                {
                    GameObject newCanvas = Instantiate(inventoryFullCanvas);
                    newCanvas.GetComponentInChildren<Text>().text = inventoryFullText;
                    Destroy(newCanvas, 4f);
                }
                // When the inventory is full, the item becomes its value in gold instead of being
                // stored. If a warning canvas is assigned, it shows for 4 seconds.
                AddGOLD(item.value);
                Debug.Log("Not enough room.");

                return;
            }

            items.Add(item);

            if (onItemChangedCallback != null)
            {
                onItemChangedCallback.Invoke();
            }
        }
    }

    public void Remove(Item item)
    {
        // The callback runs even when the item was not in the list.
        items.Remove(item);

        if (onItemChangedCallback != null)
        {
            onItemChangedCallback.Invoke();
        }
    }

    public void RemoveAllItems()
    {
        // Removes items from the end backwards and raises the callback once per item, so 3 items
        // give 3 notifications.
        for (int i = items.Count-1; i >=0 ; i--)
        {
            items.Remove(items[i]);

            if (onItemChangedCallback != null)
            {
                onItemChangedCallback.Invoke();
            }
        }
    }

    #region Save and Load

    public void Save()
    {
        InventoryData data = new InventoryData();

        // Only item IDs are written, in list order, together with the gold amount.
        data.ItemID = new int[items.Count];
                
        data.GOLD = GOLD;

        for (int i = 0; i < items.Count; i++)
        {
            data.ItemID[i] = items[i].GetItemID();
        }

        // Overwrites any earlier file. dataPath is set in Start, so Start must run before Save.
        File.WriteAllText(dataPath, JsonUtility.ToJson(data));
    }

    private void Load()
    {
        if (File.Exists(dataPath))
        {
            InventoryData data;
            try
            {
                data = JsonUtility.FromJson<InventoryData>(File.ReadAllText(dataPath));
            }
            catch (ArgumentException)
            {
                // Text that JsonUtility can't parse leaves the inventory empty and gold at zero.
                return;
            }

            if (data == null || data.ItemID == null)
            {
                return;
            }

            for (int i = 0; i < data.ItemID.Length; i++)
            {
                // IDs with no matching item are skipped.
                Item item = AllItemsData.instance.allItems.GetItem(data.ItemID[i]);

                if (item!=null)
                {
                    Add(item);
                }
            }
            // Gold is assigned after the items, so gold added by a full inventory during loading
            // is replaced by the saved amount.
            GOLD = data.GOLD;

            if (onGoldChange!=null)
            {
                onGoldChange.Invoke(GOLD);
            }
        }
    }

    #endregion
}

    /// <summary>
    /// Shape of the save file; the field names become the JSON keys.
    /// </summary>
    [Serializable]
    public class InventoryData
    {
        public int[] ItemID;

        public int GOLD;
    }
