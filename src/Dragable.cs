/*
 * Lets an inventory or equipment slot be dragged across the UI and drives equip or unequip when it
 * is dropped on a DropZone. Beginning a drag shows the item in WeaponPanel and leaves an empty
 * placeholder at the slot's place in its layout. It lifts the slot to its grandparent and turns
 * off raycast blocking. Ending the drag returns the slot to the placeholder's index and destroys
 * the placeholder. Equipment whose showInInventory is false can't be dragged.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Dragable : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Restored as the parent when the drag ends or an item is unequipped.
    /// </summary>
    public Transform parentToReturnTo;
    public Transform placeholderParent;

    private GameObject placeholder;
    private EquipmentSlotUI equipmentSlotui;
    private InventorySlot inventorySlot;

    private void Start()
    {
        equipmentSlotui = GetComponent<EquipmentSlotUI>();
        inventorySlot = GetComponent<InventorySlot>();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (equipmentSlotui != null)
        {
            Equipment currentEquipment = equipmentSlotui.GetEquipment();
            // Non-showable equipment stops here, before a placeholder exists. OnDrag and OnEndDrag
            // make the same check, so they stop too.
            if (!currentEquipment.showInInventory)
            {
                return;
            }

            WeaponPanel.instance.AddItem(currentEquipment, true);
            WeaponPanel.instance.GetComponent<Canvas>().enabled = true;
        }

        if (inventorySlot != null)
        {
            Item newitem = inventorySlot.GetItem();
            // Inventory items are cast to Equipment for the panel and marked as not equipped.
            WeaponPanel.instance.AddItem((Equipment)newitem, false);
            WeaponPanel.instance.GetComponent<Canvas>().enabled = true;
        }


        placeholder = new GameObject();
        placeholder.transform.SetParent(transform.parent);
        // The placeholder holds the slot's position in the layout group while the slot itself is
        // moved out.
        LayoutElement le = placeholder.AddComponent<LayoutElement>();
        le.flexibleWidth = 0;
        le.flexibleHeight = 0;
        placeholder.transform.SetSiblingIndex(transform.GetSiblingIndex());

        parentToReturnTo = transform.parent;
        placeholderParent = parentToReturnTo;
        // Moving to the grandparent takes the slot out of its layout group, so it can follow the
        // pointer.
        transform.SetParent(transform.parent.parent);
        // With raycasts passing through the dragged slot, the object beneath the pointer can
        // receive the drop.
        GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (equipmentSlotui != null)
        {
            Equipment currentEquipment = equipmentSlotui.GetEquipment();
            if (!currentEquipment.showInInventory)
            {
                return;
            }
        }


        transform.position = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (equipmentSlotui != null)
        {
            Equipment currentEquipment = equipmentSlotui.GetEquipment();
            if (!currentEquipment.showInInventory)
            {
                return;
            }
        }

        transform.SetParent(parentToReturnTo);
        // Uses the placeholder's current index, so the slot lands where the placeholder sits.
        transform.SetSiblingIndex(placeholder.transform.GetSiblingIndex());
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        Destroy(placeholder);
    }

    public void EquipItem()
    {
        EquipmentManager[] equipmentManagers = FindObjectsOfType<EquipmentManager>();
        // Equipping is refused while more than one EquipmentManager exists in the scene.
        if (equipmentManagers.Length>1)
        {
            Debug.Log("To Many Heros are aktive at the same time");
            return;
        }

        if (inventorySlot != null)
        {
            Item newitem = inventorySlot.GetItem();
            // The slot is cleared before Use is called on the item.
            inventorySlot.ClearSlot();
            newitem.Use();
        }
    }

    public void UnEquipItem()
    {
        if (equipmentSlotui != null)
        {
            Equipment currentEquipment = equipmentSlotui.GetEquipment();
            // Runs from a drop while the placeholder from OnBeginDrag still exists. It restores
            // the slot as OnEndDrag does, then unequips.
            if (currentEquipment.showInInventory)
            {
                transform.SetParent(parentToReturnTo);
                transform.SetSiblingIndex(placeholder.transform.GetSiblingIndex());
                GetComponent<CanvasGroup>().blocksRaycasts = true;
                currentEquipment.UnEquip();
                Destroy(placeholder);
            }
        }
    }
}
