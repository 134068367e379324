/*
 * Drop target that passes a dropped Dragable to equip or unequip, chosen by its two flags. With
 * both flags set both calls run, and with neither the drop does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DropZone : MonoBehaviour, IDropHandler
{
    public bool isEquipmentPanel;
    public bool isInventoryPanel;

    public void OnDrop(PointerEventData eventData)
    {
        // Dropped objects without a Dragable are ignored.
        Dragable draggableItem = eventData.pointerDrag.GetComponent<Dragable>();

        if (draggableItem != null)
        {
            if (isEquipmentPanel)
            {
                draggableItem.EquipItem();
            }

            if (isInventoryPanel)
            {
                draggableItem.UnEquipItem();
            }
        }
    }
}
