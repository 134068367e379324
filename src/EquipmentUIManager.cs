/*
 * Connects the equipment screen to whichever hero is selected. Start collects the hero slots, stat
 * texts and equipment slots from its children, subscribes to every slot's selection event and
 * fills the slots with the selected heroes, refilling them on each hero change. Selecting a hero
 * moves the equipment-changed subscription to that hero's EquipmentManager. It then redraws all
 * equipment slots from that manager and rewrites level, power, armor and experience.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipmentUIManager : MonoBehaviour
{
    private CharakterSetter[] charakterSetter;

    private EquipmentSlotUI[] equipmentSlot;

    private EquipmentManager currentEquipmentManager;

    private PlayerStatAmountUI[] playerStatUI;

    private void Start()
    {
        charakterSetter = GetComponentsInChildren<CharakterSetter>();

        playerStatUI = GetComponentsInChildren<PlayerStatAmountUI>();

        for (int i = 0; i < charakterSetter.Length; i++)
        {
            charakterSetter[i].onCharSelect += SetCurrentEquipmentManager;
        }

        equipmentSlot = GetComponentsInChildren<EquipmentSlotUI>();

        SetCharakterSlots(AllCharakterDataHolder.instance.GetSelectedChars());
        AllCharakterDataHolder.instance.onHeroChanged += SetCharakterSlots;
    }
    private void SetCurrentEquipmentManager(EquipmentManager equipmentManager)
    {
        // The previous hero's manager stops driving this UI before the selected one subscribes.
        if (currentEquipmentManager != null)
        {
            currentEquipmentManager.onEquipmentChanged -= UpdateUI;
        }
        currentEquipmentManager = equipmentManager;
        currentEquipmentManager.onEquipmentChanged += UpdateUI;
        
        SetupEquipmentUI();
        UpdatePlayerStats();
    }

    private void UpdateUI(Equipment newItem, Equipment oldItem)
    {
        if (newItem != null)
        {
            // The equipSlot enum value indexes the child slots, so an item whose equipSlot has
            // value 2 goes to the third child slot.
            int slotIndex = (int)newItem.equipSlot;
            equipmentSlot[slotIndex].AddEquipment(newItem);
        }
        // An unequip with no new item leaves the slot images unchanged, and only the stats are
        // redrawn.
        UpdatePlayerStats();
    }

    private void SetupEquipmentUI()
    {
        for (int i = 0; i < equipmentSlot.Length; i++)
        {
            // Child slot i shows the manager's equipment at index i.
            equipmentSlot[i].AddEquipment(currentEquipmentManager.GetEquipment(i));
        }
    }

    private void SetCharakterSlots(CharakterData[] charakters)
    {
        for (int i = 0; i < charakters.Length; i++)
        {
            charakterSetter[i].SetCurrentChar(charakters[i]);
        }
    }

    private void UpdatePlayerStats()
    {
        // Stats are read from the first PlayerStats found in the scene, not from the selected
        // manager.
        PlayerStats currentCharacterStats = FindObjectOfType<PlayerStats>();
        int power = currentCharacterStats.power.GetValue();
        int armor = currentCharacterStats.armor.GetValue();

        // The four stat texts are addressed by child order: 0 level, 1 power, 2 armor, 3 remaining
        // experience.
        playerStatUI[1].GetComponent<Text>().text = power.ToString();
        playerStatUI[2].GetComponent<Text>().text = armor.ToString();

        Player player = currentCharacterStats.GetComponent<Player>();
        int level = player.GetPlayerLevel();
        float neededExpInPercent = player.GetNeededExpInPercent();

        playerStatUI[0].GetComponent<Text>().text = level.ToString();
        playerStatUI[3].GetComponent<Text>().text = player.GetLeftExp().ToString();
        // The fill bar is the nearest Image at or above the experience text.
        Image image = playerStatUI[3].GetComponentInParent<Image>();
        image.fillAmount = neededExpInPercent;

        // At max level the bar is forced full and the text reads MAX, overriding the values set
        // above.
        if (level == player.GetMaxLevel())
        {
            image.fillAmount = 1;
            playerStatUI[3].GetComponent<Text>().text = "MAX";
        }
    }
}
