/*
 * Equipment-screen hero slot. It shows a hero portrait, and when clicked it makes that hero the
 * only enabled character, tints its images and raises onCharSelect with that hero's
 * EquipmentManager. SetCurrentChar fills the sibling index, images and manager, so it must run
 * before SetCharakterEquipment or IsNotSelected.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CharakterSetter : MonoBehaviour
{
    [SerializeField]
    private Transform equipmentPanel;

    [SerializeField]
    private Color imageColorToChangeTo;

    private int charakterSlot;

    private CharakterData currentChar;

    private EquipmentManager equipmentManager;

    private Image[] myImages;

    private bool isSelected;

    /// <summary>
    /// Raised on every click, even when the slot is already selected.
    /// </summary>
    public event OnEquipmentChanged onCharSelect;
    public delegate void OnEquipmentChanged(EquipmentManager equipmentManager);

    private void Start()
    {
    }

    public void SetCurrentChar(CharakterData currentChar)
    {
        charakterSlot = transform.GetSiblingIndex();
        myImages = GetComponentsInChildren<Image>();

        this.currentChar = currentChar;
        myImages[0].sprite = currentChar.heroImage;

        // The manager is taken from the active character at this slot's sibling index when the
        // hero is set, not when it is clicked.
        equipmentManager = PlayerSpawnerUI.instance.GetAktiveChar(charakterSlot).GetComponent<EquipmentManager>();
    }

    public void SetCharakterEquipment()
    {
        // All characters are disabled first, so only this hero stays enabled.
        PlayerSpawnerUI.instance.DisableAllChars();
        PlayerSpawnerUI.instance.EneableChar(currentChar.charID);

        // ChangeColor toggles, so it runs only from the unselected state.
        if (!isSelected)
        {
            ChangeColor();
        }

        if (onCharSelect!=null)
        {
            onCharSelect(equipmentManager);
        }
    }

    public void IsNotSelected()
    {
        isSelected = false;

        for (int i = 0; i < myImages.Length; i++)
        {
            myImages[i].color = Color.white;
        }
    }

    public void ChangeColor()
    {
        isSelected = !isSelected;

        if (isSelected)
        {
            for (int i = 0; i < myImages.Length; i++)
            {
                myImages[i].color = imageColorToChangeTo;
            }
        }
        else
        {
            for (int i = 0; i < myImages.Length; i++)
            {
                myImages[i].color = Color.white;
            }
        }
    }
}
