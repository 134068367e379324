/*
 * Shows one equipped item's icon and opens it in WeaponPanel when clicked. AddEquipment stores the
 * item and refreshes the icon. The slot's Button is made non-interactable for equipment whose
 * showInInventory is false.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EquipmentSlotUI : MonoBehaviour
{
    [SerializeField]
    private Image image;

    private Equipment equipment;

    [SerializeField]
    private bool equiped = true;

    public Equipment GetEquipment()
    {
        return equipment;
    }

    public void AddEquipment(Equipment equipment)
    {
        this.equipment = equipment;
        UpdateUI();
    }

    private void UpdateUI()
    {
        // AddEquipment needs a non-null item, since its icon is read here.
        image.sprite = equipment.icon;

        if (!equipment.showInInventory)
        {
            GetComponent<Button>().interactable = false;
        }
        else
        {
            GetComponent<Button>().interactable = true;
        }
    }

    public void ShowItem()
    {
        if (equipment != null)
        {
            WeaponPanel.instance.AddItem(equipment, equiped);
            WeaponPanel.instance.GetComponent<Canvas>().enabled = true;
        }
    }
}
