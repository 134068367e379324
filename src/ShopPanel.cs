/*
 * Sell panel that shows an Equipment item's stats and sells it for its value. Awake publishes the
 * instance, and Start hides the canvas and caches the Text inside each stat object. AddItem stores
 * the item and fills the panel, hiding the attack speed, movement speed and life leech rows whose
 * modifier is 0. SellItem adds the item's value as gold, removes the item from the Inventory,
 * clears and hides the panel and plays the buy sound. The Text fields are assigned only in Start,
 * so AddItem has to run after Start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopPanel : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; the last ShopPanel to wake is the one reachable through this field.
    /// </summary>
    public static ShopPanel instance;

    [Header("Text To Show")]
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
    GameObject valueGO;
    [SerializeField]
    GameObject attackSpeedGO;
    [SerializeField]
    GameObject movementSpeedGO;
    [SerializeField]
    GameObject lifeLeechGO;

    [Header("Buy Audio")]
    [SerializeField]
    AudioClip buySound;


    Equipment currentItem;

    Canvas canvas;

    AudioSource audioSource;

    Text itemName;
    Text itemLevel;
    Text itemPower;
    Text itemArmor;
    Text itemValue;
    Text attackSpeed;
    Text movementSpeed;
    Text lifeLeech;

    bool buyItem;



    private void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        canvas = GetComponent<Canvas>();
        // The panel is hidden by disabling its Canvas instead of the GameObject, so this component
        // stays active.
        canvas.enabled = false;

        // Each stat object holds its Text on itself or on a child; GetComponentInChildren checks
        // the object itself first and returns the first Text it finds.
        itemName = itemNameGO.GetComponentInChildren<Text>();
        itemLevel = itemLevelGO.GetComponentInChildren<Text>();
        itemPower = itemPowerGO.GetComponentInChildren<Text>();
        itemArmor = itemArmorGO.GetComponentInChildren<Text>();
        itemValue = valueGO.GetComponentInChildren<Text>();
        attackSpeed = attackSpeedGO.GetComponentInChildren<Text>();
        movementSpeed = movementSpeedGO.GetComponentInChildren<Text>();
        lifeLeech = lifeLeechGO.GetComponentInChildren<Text>();
    }

    public void SellItem()
    {
        // The value is read while currentItem is still set. Clearing comes after the gold and
        // removal steps because it sets currentItem to null.
        Inventory.instance.AddGOLD(currentItem.value);
        Inventory.instance.Remove(currentItem);
        ClearAndClosePanel();
        audioSource.PlayOneShot(buySound);
    }
    public void AddItem(Equipment item)
    {
        currentItem = item;

        UpdateWeaponUI();
    }

    void UpdateWeaponUI()
    {

        itemImage.sprite = currentItem.icon;
        itemName.text = currentItem.name;
        itemLevel.text = "Level: " + currentItem.level.ToString();
        itemPower.text = currentItem.powerModifier.ToString();
        itemArmor.text = currentItem.armorModifier.ToString();
        itemValue.text = currentItem.value.ToString();
        // Example: a modifier of 5 reads "+5% Attackspeed". With a modifier of 0 the whole row is
        // hidden, so no "+0%" line appears.
        attackSpeed.text = "+" + currentItem.attackSpeedModifier.ToString() + "% Attackspeed";
        if (currentItem.attackSpeedModifier == 0)
        {
            attackSpeedGO.SetActive(false);
        }
        else
        {
            attackSpeedGO.SetActive(true);
        }
        movementSpeed.text = "+" + currentItem.movementSpeedModifier.ToString() + "% Movementspeed";
        if (currentItem.movementSpeedModifier == 0)
        {
            movementSpeedGO.SetActive(false);
        }
        else
        {
            movementSpeedGO.SetActive(true);
        }
        lifeLeech.text = "+" + currentItem.lifeLeech.ToString() + "% lifeleech";

        if (currentItem.lifeLeech == 0)
        {
            lifeLeechGO.SetActive(false);
        }
        else
        {
            lifeLeechGO.SetActive(true);
        }


    }

    void ClearAndClosePanel()
    {
        currentItem = null;
        itemName.text = null;
        itemPower.text = null;
        itemArmor.text = null;
        itemValue.text = null;
        attackSpeed.text = null;
        // Rows hidden for a zero modifier are made active again, so each item starts with every
        // row visible and UpdateWeaponUI hides only the ones that apply.
        attackSpeedGO.SetActive(true);
        movementSpeed.text = null;
        movementSpeedGO.SetActive(true);
        lifeLeech.text = null;
        lifeLeechGO.SetActive(true);
        canvas.enabled = false;
    }
}
