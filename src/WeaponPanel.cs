/*
 * Inventory detail panel that shows an Equipment item's stats and lets it be equipped or
 * unequipped. Awake publishes the instance. Start hides the canvas and caches the Text of each
 * stat object and the level border. AddItem stores the item and whether it is equipped, fills in
 * the stats, and shows either the equip or the unequip button. UseItem and UnEquipItem act on the
 * item and then clear and hide the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponPanel : MonoBehaviour
{
    public static WeaponPanel instance;

    [SerializeField]
    Image itemImage;
    [SerializeField]
    GameObject itemNameGO;
    [SerializeField]
    GameObject itemLevelGO;
    [SerializeField]
    GameObject itemPowerGO;
    [SerializeField]
    GameObject itemArmorGO;
    [SerializeField]
    GameObject attackSpeedGO;
    [SerializeField]
    GameObject movementSpeedGO;
    [SerializeField]
    GameObject lifeLeechGO;
    [SerializeField]
    Button equipButton;
    [SerializeField]
    Button unEquipButton;

    Equipment currentItem;

    Canvas canvas;

    Text itemName;
    Text itemLevel;
    Text itemPower;
    Text itemArmor;
    Text attackSpeed;
    Text movementSpeed;
    Text lifeLeech;

    /// <summary>
    /// Set by the caller of AddItem; it decides which of the two buttons SetEquipAndUnequipButtons
    /// shows.
    /// </summary>
    bool equiped;


    /// <summary>
    /// GameObject of the first Image found on or under the level Text. It is shown as a warning
    /// when the item's level is above the hero's.
    /// </summary>
    GameObject levelBorder;

    private void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        canvas = GetComponent<Canvas>();
        canvas.enabled = false;

        itemName = itemNameGO.GetComponentInChildren<Text>();
        itemLevel = itemLevelGO.GetComponentInChildren<Text>();
        itemPower = itemPowerGO.GetComponentInChildren<Text>();
        itemArmor = itemArmorGO.GetComponentInChildren<Text>();
        attackSpeed = attackSpeedGO.GetComponentInChildren<Text>();
        movementSpeed = movementSpeedGO.GetComponentInChildren<Text>();
        lifeLeech = lifeLeechGO.GetComponentInChildren<Text>();
        levelBorder = itemLevel.GetComponentInChildren<Image>().gameObject;
    }


    public void UseItem()
    {
        // When more than one EquipmentManager is active, the method only logs and returns, leaving
        // the item and the panel unchanged.
        EquipmentManager[] allHeros = FindObjectsOfType<EquipmentManager>(); 
        if(allHeros.Length > 1)
        {
            Debug.Log("To Many Heros are aktive at the same time");
            return;
        }
        if(currentItem != null)
        {
            currentItem.Use();
            ClearPanel();
        }
    }
    public void UnEquipItem()
    {
        // Only items with showInInventory set can be unequipped; for any other item nothing
        // happens and the panel stays open.
        if (currentItem.showInInventory)
        {
            currentItem.UnEquip();
            ClearPanel();
        }
    }
    public void AddItem(Equipment item,bool equiped)
    {
        currentItem = item;
        this.equiped = equiped;

        UpdateWeaponUI();
    }
    void UpdateWeaponUI()
    {

        SetUpItemDescription();
        SetEquipAndUnequipButtons();
    }

    private void SetUpItemDescription()
    {
        // Runs before the fields are filled and reads currentItem, so AddItem has to store the
        // item first.
        SetUpLevelTextColor();
        itemImage.sprite = currentItem.icon;
        itemName.text = currentItem.name;
        itemLevel.text = "Level: " + currentItem.level.ToString();
        itemPower.text = currentItem.powerModifier.ToString();
        itemArmor.text = currentItem.armorModifier.ToString();
        attackSpeed.text = "+" + currentItem.attackSpeedModifier.ToString() + "% Attackspeed";
        if(currentItem.attackSpeedModifier == 0)
        {
            attackSpeedGO.SetActive(false);
        }
        else
        {
            attackSpeedGO.SetActive(true);
        }
        movementSpeed.text = "+" + currentItem.movementSpeedModifier.ToString() + "% Movespeed";
        if (currentItem.movementSpeedModifier== 0)
        {
            movementSpeedGO.SetActive(false);
        }
        else
        {
            movementSpeedGO.SetActive(true);
        }
        lifeLeech.text = "+" + currentItem.lifeLeech.ToString() + "% Lifeleech";

        if (currentItem.lifeLeech == 0)
        {
            lifeLeechGO.SetActive(false);
        }
        else
        {
            lifeLeechGO.SetActive(true);
        }
    }

    private void SetUpLevelTextColor()
    {
        EquipmentManager[] allHeros = FindObjectsOfType<EquipmentManager>();
        // With several heroes active there is no single hero level to compare against, so the
        // border is hidden.
        if(allHeros.Length > 1)
        {
            levelBorder.SetActive(false);
        }
        else
        {
            // Example: a hero at level 3 and an item at level 5 show the border; an item at level
            // 3 or lower hides it.
            int heroLevel = allHeros[0].GetComponent<Player>().GetPlayerLevel();

            if(heroLevel < currentItem.level)
            {
                levelBorder.SetActive(true);
            }
            else
            {
                levelBorder.SetActive(false);
            }

        }
       
    }

    private void SetEquipAndUnequipButtons()
    {
        if (equiped)
        {
            equipButton.gameObject.SetActive(false);
            unEquipButton.gameObject.SetActive(true);
        }
        else
        {
            equipButton.gameObject.SetActive(true);
            unEquipButton.gameObject.SetActive(false);
        }
    }

    void ClearPanel()
    {
        currentItem = null;
        itemName.text = null;
        itemPower.text = null;
        itemArmor.text = null;
        attackSpeed.text = null;
        // Rows hidden for a zero modifier are made active again, and disabling the Canvas at the
        // end closes the panel.
        attackSpeedGO.SetActive(true);
        movementSpeed.text = null;
        movementSpeedGO.SetActive(true);
        lifeLeech.text = null;
        lifeLeechGO.SetActive(true);
        canvas.enabled = false;
    }
}
