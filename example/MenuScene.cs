using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Inspector;

/// <summary>
/// The menu scene (build index 0) with all its screens at once, built as Unity loads a scene: the
/// objects are made under an inactive root, their fields set, then the root is activated.
/// </summary>
public static class MenuScene
{
    private static readonly string[] statNames = { "LevelText", "PowerText", "ArmorText" };

    public static void Build(SampleData data)
    {
        GameObject holder = new GameObject("AllCharakterDataHolder");
        holder.SetActive(false);
        holder.AddComponent<AllCharakterDataHolder>()
            .Set("allChars", data.heroes)
            .Set("selectedChars", new[] { data.heroes[0], data.heroes[1] });

        GameObject menu = new GameObject("Menu");
        menu.SetActive(false);
        Child(menu, "EventSystem").AddComponent<EventSystem>();
        Child(menu, "AllItemsData").AddComponent<AllItemsData>().allItems = data.allItems;
        Child(menu, "Inventory").AddComponent<Inventory>().Set("inventoryFullCanvas", data.messagePrefab).space = 6;
        Child(menu, "BackGroundMusic").AddComponent<BackGroundMusic>();

        BuildHeroSelect(menu);
        GameObject spawner = Child(menu, "PlayerSpawnerUI");
        spawner.AddComponent<PlayerSpawnerUI>().heroSpawns = new[] { Child(spawner, "HeroSpawn0", -2, 0, 0).transform, Child(spawner, "HeroSpawn1", 2, 0, 0).transform };
        BuildAbilityScreen(menu, data);
        BuildEquipmentScreen(menu);
        BuildShop(menu, data);
        GameObject levelMap = BuildLevelMap(menu, data);
        BuildSettings(menu, data);

        GameObject intro = Child(menu, "MenuIntroduction");
        MenuIntroduction menuIntroduction = intro.AddComponent<MenuIntroduction>();
        GameObject introPanel = Child(intro, "IntroductionPanel");
        AddText(introPanel, "IntroductionText", "Pick two heroes, upgrade them and choose a level.");
        AddButton(introPanel, "CloseIntroduction", menuIntroduction.CloseIntroduction);
        menuIntroduction.Set("introductionPanel", introPanel);

        GameObject reset = Child(menu, "ResetAllData");
        ResetAllData resetAllData = reset.AddComponent<ResetAllData>().Set("levelButtons", levelMap);
        SceneLoader reload = reset.AddComponent<SceneLoader>();
        reload.sceneIndex = 0;
        AddButton(reset, "ResetAllButton", () => { resetAllData.ResetEveryThing(); reload.LoadScene(); });

        holder.SetActive(true);
        menu.SetActive(true);
    }

    private static GameObject Slot(GameObject parent, string name)
    {
        GameObject slot = Child(parent, name);
        AddImage(slot);
        slot.AddComponent<CanvasGroup>();
        return slot;
    }

    private static void BuildHeroSelect(GameObject menu)
    {
        GameObject select = Child(menu, "HeroSelect");
        select.AddComponent<HeroSelectManager>();
        GameObject selected = Child(select, "SelectedHeroes");
        for (int i = 0; i < 2; i++)
        {
            GameObject slot = Slot(selected, "SelectedHero" + i);
            slot.AddComponent<SelectedHero>();
            slot.AddComponent<SelectedHeroDropZone>();
        }
        GameObject pool = Child(select, "HeroPool");
        for (int i = 0; i < 3; i++)
        {
            Slot(pool, "PoolHero" + i).AddComponent<AvailableHeroes>();
        }

        GameObject description = Child(menu, "HeroDescription");
        HeroDescription heroDescription = description.AddComponent<HeroDescription>();
        GameObject panel = Child(description, "HeroDescriptionPanel");
        heroDescription.Set("descriptionPanel", panel)
            .Set("heroImage", AddImage(Child(panel, "HeroImage")))
            .Set("descritpionText", AddText(panel, "HeroDescriptionText"));
        AddButton(panel, "CloseHeroDescription", heroDescription.ClearDesription);
    }

    private static void BuildAbilityScreen(GameObject menu, SampleData data)
    {
        GameObject screen = Child(menu, "AbilityManager");
        screen.AddComponent<AbilityManager>();
        CharakterAbilityManager[] slots = new CharakterAbilityManager[2];
        Image[] slotImages = new Image[2];
        for (int i = 0; i < slots.Length; i++)
        {
            GameObject slot = Child(screen, "AbilityHero" + i);
            slotImages[i] = AddImage(slot);
            slots[i] = slot.AddComponent<CharakterAbilityManager>()
                .Set("abilityPointsText", AddText(slot, "SkillPoints" + i))
                .Set("lockedAbility", data.lockedAbility)
                .Set("imageColorToChangeTo", Color.yellow);
        }
        for (int i = 0; i < slots.Length; i++)
        {
            CharakterAbilityManager self = slots[i], other = slots[1 - i];
            AddButton(self.gameObject, () => { other.IsNotSelected(); self.SetAbilitys(); });
        }

        GameObject descriptionObject = Child(screen, "AbilityDescription");
        AbilityDescription description = descriptionObject.AddComponent<AbilityDescription>();
        description.Set("image", AddImage(Child(descriptionObject, "AbilityImage")))
            .Set("levelText", AddText(descriptionObject, "AbilityLevel"))
            .Set("descriptionText", AddText(descriptionObject, "AbilityDescriptionText"))
            .Set("mainStatText", AddText(descriptionObject, "MainStat"))
            .Set("secondStatText", AddText(descriptionObject, "SecondStat"))
            .Set("thirdStatText", AddText(descriptionObject, "ThirdStat"))
            .Set("lockedImage", BlankSprite("Locked"))
            .Set("upgradeButton", AddButton(descriptionObject, "UpgradeButton", description.TryToAddOneToUpgrade));

        GameObject highlighter = Child(screen, "AbilityButtonHighlighter");
        AddImage(highlighter);
        highlighter.AddComponent<Animator>();
        highlighter.AddComponent<AbilityButtonHighlighter>();

        GameObject reseter = Child(screen, "ResetUpgrades");
        reseter.AddComponent<AudioSource>();
        PlayerUpgradesReseter upgradesReseter = reseter.AddComponent<PlayerUpgradesReseter>()
            .Set("notEnoughGoldSound", data.errorSound)
            .Set("uiToSpawn", data.messagePrefab);
        AddButton(reseter, upgradesReseter.ResetUpgrades);
        screen.AddComponent<ResetAbilityImageColor>().Set("abilityImages", slotImages);
    }

    private static GameObject StatRow(GameObject panel, string name)
    {
        GameObject row = Child(panel, name);
        AddText(row, name + "Text");
        return row;
    }

    private static void BuildEquipmentScreen(GameObject menu)
    {
        GameObject screen = Child(menu, "EquipmentScreen");
        screen.AddComponent<EquipmentUIManager>();
        GameObject equipmentPanel = Child(screen, "EquipmentPanel");
        equipmentPanel.AddComponent<DropZone>().isEquipmentPanel = true;

        CharakterSetter[] setters = new CharakterSetter[2];
        for (int i = 0; i < setters.Length; i++)
        {
            GameObject slot = Child(screen, "EquipHero" + i);
            slot.transform.SetSiblingIndex(i);
            AddImage(slot);
            setters[i] = slot.AddComponent<CharakterSetter>().Set("equipmentPanel", equipmentPanel.transform).Set("imageColorToChangeTo", Color.yellow);
        }
        for (int i = 0; i < setters.Length; i++)
        {
            CharakterSetter self = setters[i], other = setters[1 - i];
            AddButton(self.gameObject, () => { other.IsNotSelected(); self.SetCharakterEquipment(); });
        }

        foreach (string slotName in Enum.GetNames(typeof(EquipmentSlot)))
        {
            GameObject slot = Slot(equipmentPanel, "Equipped" + slotName);
            EquipmentSlotUI slotUI = slot.AddComponent<EquipmentSlotUI>().Set("image", slot.GetComponent<Image>());
            AddButton(slot, slotUI.ShowItem);
            slot.AddComponent<Dragable>();
        }

        GameObject stats = Child(screen, "HeroStats");
        foreach (string statName in statNames)
        {
            AddText(stats, statName).gameObject.AddComponent<PlayerStatAmountUI>();
        }
        AddImage(Child(stats, "ExpBar"));
        AddText(stats.transform.GetChild(3).gameObject, "ExpText").gameObject.AddComponent<PlayerStatAmountUI>();

        GameObject inventory = InventoryPanel(screen, "Inventory", false);
        inventory.AddComponent<DropZone>().isInventoryPanel = true;

        GameObject weaponPanel = Child(screen, "WeaponPanel");
        weaponPanel.AddComponent<Canvas>();
        GameObject levelRow = StatRow(weaponPanel, "ItemLevel");
        AddImage(Child(levelRow.transform.GetChild(0).gameObject, "LevelBorder"));
        WeaponPanel panel = weaponPanel.AddComponent<WeaponPanel>();
        panel.Set("itemImage", AddImage(Child(weaponPanel, "ItemImage")))
            .Set("itemNameGO", StatRow(weaponPanel, "ItemName"))
            .Set("itemLevelGO", levelRow)
            .Set("itemPowerGO", StatRow(weaponPanel, "ItemPower"))
            .Set("itemArmorGO", StatRow(weaponPanel, "ItemArmor"))
            .Set("attackSpeedGO", StatRow(weaponPanel, "ItemAttackSpeed"))
            .Set("movementSpeedGO", StatRow(weaponPanel, "ItemMovementSpeed"))
            .Set("lifeLeechGO", StatRow(weaponPanel, "ItemLifeLeech"))
            .Set("equipButton", AddButton(weaponPanel, "EquipButton", panel.UseItem))
            .Set("unEquipButton", AddButton(weaponPanel, "UnequipButton", panel.UnEquipItem));
        AddButton(weaponPanel, "CloseWeaponPanel", () => weaponPanel.GetComponent<Canvas>().enabled = false);
    }

    /// <summary>
    /// Inventory slots named prefix0, prefix1, ...; a click shows the item in the weapon panel, or in
    /// the shop panel for the shop's inventory.
    /// </summary>
    private static GameObject InventoryPanel(GameObject parent, string prefix, bool inShop)
    {
        GameObject panel = Child(parent, prefix + "Panel");
        panel.AddComponent<InventoryUI>();
        for (int i = 0; i < 6; i++)
        {
            GameObject slot = Slot(panel, prefix + "Slot" + i);
            InventorySlot inventorySlot = slot.AddComponent<InventorySlot>();
            inventorySlot.icon = slot.GetComponent<Image>();
            AddButton(slot, inShop ? (Action)inventorySlot.ShowInShopPanel : inventorySlot.ShowItem);
            if (!inShop)
            {
                slot.AddComponent<Dragable>();
            }
        }
        return panel;
    }

    private static void BuildShop(GameObject menu, SampleData data)
    {
        GameObject shop = Child(menu, "Shop");
        GameObject dialog = Child(shop, "BuyItemDialog");
        BuyItem buyItem = dialog.AddComponent<BuyItem>()
            .Set("itemType", AddText(dialog, "BuyItemType"))
            .Set("valueAmount", AddText(dialog, "BuyItemPrice"))
            .Set("itemImage", AddImage(Child(dialog, "BuyItemImage")))
            .Set("allItems", data.allItems);
        AddButton(dialog, "ConfirmBuy", () => { buyItem.BuyRandomItem(); dialog.SetActive(false); });
        AddButton(dialog, "CancelBuy", () => dialog.SetActive(false));
        dialog.SetActive(false);

        foreach (EquipmentSlot slotType in Enum.GetValues(typeof(EquipmentSlot)))
        {
            GameObject slot = Child(shop, "Shop" + slotType);
            ShopSlot shopSlot = slot.AddComponent<ShopSlot>()
                .Set("itemType", slotType).Set("itemCost", 30).Set("itemSprite", BlankSprite("Shop" + slotType + "Icon")).Set("buyItem", dialog);
            AddButton(slot, shopSlot.BuyItem);
        }

        GameObject panelObject = Child(shop, "ShopPanel");
        panelObject.AddComponent<Canvas>();
        panelObject.AddComponent<AudioSource>();
        ShopPanel shopPanel = panelObject.AddComponent<ShopPanel>()
            .Set("itemImage", AddImage(Child(panelObject, "ShopItemImage")))
            .Set("itemNameGO", StatRow(panelObject, "ShopItemName"))
            .Set("itemLevelGO", StatRow(panelObject, "ShopItemLevel"))
            .Set("itemPowerGO", StatRow(panelObject, "ShopItemPower"))
            .Set("itemArmorGO", StatRow(panelObject, "ShopItemArmor"))
            .Set("valueGO", StatRow(panelObject, "ShopItemValue"))
            .Set("attackSpeedGO", StatRow(panelObject, "ShopItemAttackSpeed"))
            .Set("movementSpeedGO", StatRow(panelObject, "ShopItemMovementSpeed"))
            .Set("lifeLeechGO", StatRow(panelObject, "ShopItemLifeLeech"))
            .Set("buySound", data.sellSound);
        AddButton(panelObject, "SellButton", shopPanel.SellItem);

        InventoryPanel(shop, "ShopInventory", true);
        Child(shop, "GoldDisplay").AddComponent<GoldDisplay>().Set("goldText", AddText(shop, "GoldText"));
    }

    private static GameObject BuildLevelMap(GameObject menu, SampleData data)
    {
        GameObject map = Child(menu, "LevelMap");
        LevelButtonSetter[] setters = new LevelButtonSetter[data.levels.Length];
        for (int i = 0; i < setters.Length; i++)
        {
            GameObject button = Child(map, "Level" + (i + 1));
            AddImage(button);
            setters[i] = button.AddComponent<LevelButtonSetter>();
            setters[i].levelData = data.levels[i];
            setters[i].isAlwaysAktiv = i == 0;
            setters[i].colorWhenFinished = Color.green;
            setters[i].highlightedColor = Color.yellow;
            AddButton(button, setters[i].SetCurrentLevelData);
            // Levels after the first start hidden; a won level shows the ones it unlocks.
            button.SetActive(i == 0);
        }
        for (int i = 0; i < setters.Length; i++)
        {
            setters[i].nextLevelButtons = i + 1 < setters.Length ? new[] { setters[i + 1].GetComponent<Button>() } : new Button[0];
        }
        map.AddComponent<LevelButtonHighlighter>().Set("allLevelButtonsSetters", setters);

        GameObject descriptionObject = Child(menu, "LevelDescription");
        LevelDescription description = descriptionObject.AddComponent<LevelDescription>();
        description.levelText = AddText(descriptionObject, "LevelNumberText");
        description.description = AddText(descriptionObject, "LevelDescriptionText");
        description.enemyLevel = AddText(descriptionObject, "EnemyLevelText");
        GameObject battleButton = Child(descriptionObject, "BattleButton");
        SceneLoader loader = battleButton.AddComponent<SceneLoader>();
        description.battleButton = AddButton(battleButton, loader.LoadScene);
        return map;
    }

    private static void BuildSettings(GameObject menu, SampleData data)
    {
        GameObject settings = Child(menu, "Settings");
        SetMixers mixers = settings.AddComponent<SetMixers>();
        mixers.masterMixer = data.mixer;
        mixers.unpaused = data.unpaused;
        mixers.soundEffektsSlider = Child(settings, "EffectsSlider").AddComponent<Slider>();
        mixers.soundEffektsSlider.minValue = -80;
        mixers.soundEffektsSlider.maxValue = 0;
        mixers.soundEffektsSlider.onValueChanged.AddListener(mixers.SetSfxLvl);
        mixers.musicSlider = Child(settings, "MusicSlider").AddComponent<Slider>();
        mixers.musicSlider.minValue = -80;
        mixers.musicSlider.maxValue = 0;
        mixers.musicSlider.onValueChanged.AddListener(mixers.SetMuxicLvl);
        mixers.qualityDropdown = Child(settings, "QualityDropdown").AddComponent<Dropdown>();
        mixers.qualityDropdown.onValueChanged.AddListener(mixers.SetQualitySettings);
        AddButton(settings, "SaveSettings", mixers.Save);
    }
}
