using System.IO;
using UnityEngine;

/// <summary>
/// The equipment one hero wears, one item a slot; an empty slot holds the hero's default item. The
/// equipped item ids are saved to a file per charID.
/// </summary>
public class EquipmentManager : MonoBehaviour
{
    public delegate void OnEquipmentChanged(Equipment newItem, Equipment oldItem);
    public event OnEquipmentChanged onEquipmentChanged;

    /// <summary>
    /// One default a slot, in EquipmentSlot order; defaults are not shown in the inventory.
    /// </summary>
    [SerializeField]
    private Equipment[] defaultEquipment = new Equipment[System.Enum.GetNames(typeof(EquipmentSlot)).Length];

    private Equipment[] currentEquipment;

    private const string equipmentDataPath = "/Equipment";
    private string dataPath;

    private void OnEnable()
    {
        dataPath = Application.persistentDataPath + equipmentDataPath + GetComponent<Player>().GetCharID().ToString();
        currentEquipment = (Equipment[])defaultEquipment.Clone();
        Load();
    }

    /// <summary>
    /// PlayerStats subscribes in Awake, so raising the equipped items here counts their bonuses.
    /// </summary>
    private void Start()
    {
        for (int i = 0; i < currentEquipment.Length; i++)
        {
            RaiseEquipmentChanged(currentEquipment[i], null);
        }
    }

    private void OnDisable()
    {
        Save();
    }

    public Equipment GetEquipment(int slot)
    {
        return currentEquipment[slot];
    }

    /// <summary>
    /// The replaced item goes back into the inventory unless it is a default. Each change is saved
    /// at once, so a new copy of the hero spawned in the same frame loads what this one wears.
    /// </summary>
    public void Equip(Equipment newItem)
    {
        int slot = (int)newItem.equipSlot;
        Equipment oldItem = currentEquipment[slot];

        if (oldItem != null && oldItem.showInInventory)
        {
            Inventory.instance.Add(oldItem);
        }

        currentEquipment[slot] = newItem;
        RaiseEquipmentChanged(newItem, oldItem);
        Save();
    }

    public void Unequip(int slot)
    {
        Equipment oldItem = currentEquipment[slot];
        if (oldItem == null || !oldItem.showInInventory)
        {
            return;
        }

        Inventory.instance.Add(oldItem);
        currentEquipment[slot] = defaultEquipment[slot];
        RaiseEquipmentChanged(defaultEquipment[slot], oldItem);
        Save();
    }

    public void ResetHeroEquipment()
    {
        for (int i = 0; i < currentEquipment.Length; i++)
        {
            Equipment oldItem = currentEquipment[i];
            currentEquipment[i] = defaultEquipment[i];
            RaiseEquipmentChanged(defaultEquipment[i], oldItem);
        }
        Save();
    }

    private void RaiseEquipmentChanged(Equipment newItem, Equipment oldItem)
    {
        if (onEquipmentChanged != null)
        {
            onEquipmentChanged(newItem, oldItem);
        }
    }

    private void Save()
    {
        FileStream saveFile = File.Create(dataPath);
        BinaryWriter writer = new BinaryWriter(saveFile);

        for (int i = 0; i < currentEquipment.Length; i++)
        {
            writer.Write(currentEquipment[i].GetItemID());
        }
        writer.Close();
    }

    /// <summary>
    /// An id that AllItems doesn't know, such as a default's, leaves the slot's default in place;
    /// a file of another length is ignored.
    /// </summary>
    private void Load()
    {
        if (File.Exists(dataPath))
        {
            FileStream saveFile = File.Open(dataPath, FileMode.Open);
            BinaryReader reader = new BinaryReader(saveFile);
            bool validData = saveFile.Length == currentEquipment.Length * sizeof(int);

            for (int i = 0; validData && i < currentEquipment.Length; i++)
            {
                Equipment item = AllItemsData.instance.allItems.GetItem(reader.ReadInt32()) as Equipment;
                if (item != null)
                {
                    currentEquipment[(int)item.equipSlot] = item;
                }
            }
            reader.Close();
        }
    }
}
