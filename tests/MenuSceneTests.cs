/*
 * Plays the menu scene's screens, the hero pool, abilities, equipment, inventory, shop, level map
 * and settings, through the click, drag, call, slider, dropdown and wait commands, and checks
 * portraits by sprite name, labels by text and highlights by colour. Restart saves and boots again
 * on the same folder, which is how the tests check that progress is kept, and some tests write a
 * save file directly to fake a won level. KnightUpgrade reads the knight's upgrades from the game
 * data and ReadInt reads a saved int, so both see the stored state rather than the screen.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each thing a player does in the menu, played on the example's menu scene.
/// </summary>
public class MenuSceneTests : GameTest
{
    private static string HeroAt(int spawn)
    {
        // A spawn point holds its hero as its first child, named with Instantiate's (Clone)
        // suffix.
        return Find("HeroSpawn" + spawn).transform.GetChild(0).name;
    }

    private static PlayerAblityUpgrade KnightUpgrade(int ability, int upgrade)
    {
        return Game.Data.heroes[0].characterAbilities[ability].upgrades[upgrade];
    }

    private static int ReadInt(string file)
    {
        // The first four bytes as an int in the machine's byte order; a file shorter than four
        // bytes makes BitConverter throw.
        return System.BitConverter.ToInt32(File.ReadAllBytes(file), 0);
    }

    /// <summary>
    /// 76 experience make the Knight level 2 with 2 skill points once it is loaded again.
    /// </summary>
    private void KnightToLevelTwo()
    {
        Run("call Knight(Clone) Player.AddPlayerExp 76");
        Restart();
        Run("wait 0.3");
    }

    [Fact]
    public void DroppingAPoolHeroOnASlotSwapsTheHeroesAndRebindsTheScreens()
    {
        // Dragging the pool's Mage onto selected slot 0 swaps it with the Knight: the portraits
        // trade places, pool slot 1 stays empty, the Mage spawns at spawn 0, and the ability and
        // equipment slots switch to it.
        Run("drag PoolHero0 SelectedHero0");

        Assert.Equal("MagePortrait", SpriteOf("SelectedHero0"));
        Assert.Equal("KnightPortrait", SpriteOf("PoolHero0"));
        Assert.False(Get<Image>("PoolHero1").enabled);
        Assert.Equal("Mage(Clone)", HeroAt(0));
        Assert.Equal("MagePortrait", SpriteOf("AbilityHero0"));
        Assert.Equal("MagePortrait", SpriteOf("EquipHero0"));
        Run("click AbilityHero0");
        Assert.True(Find("MageAbilityPanel(Clone)").activeInHierarchy);
        // Weapon2 equipped on the Mage raises its power to 25.
        Run("click EquipHero0", "call Inventory Inventory.Add Weapon2", "drag InventorySlot0 EquipmentPanel");
        Assert.Equal("25", TextOf("PowerText"));
        Assert.Equal("Weapon2", Get<EquipmentManager>("Mage(Clone)").GetEquipment(0).name);

        // Neither an equipment slot nor the empty pool slot 1 moves a hero when dropped: the
        // Ranger stays selected and the Knight stays in the pool.
        Run("drag EquipHero1 SelectedHero1", "drag PoolHero1 SelectedHero1");
        Assert.Equal("RangerPortrait", SpriteOf("SelectedHero1"));
        Assert.Equal("KnightPortrait", SpriteOf("PoolHero0"));
        Assert.Equal("Ranger(Clone)", HeroAt(1));

        // The respawned Mage, and the Mage of a new start, still wear Weapon2.
        Run("drag PoolHero0 SelectedHero1");
        Assert.Equal("Weapon2", Get<EquipmentManager>("Mage(Clone)").GetEquipment(0).name);
        // Weapon2 is still worn and not sent back to the inventory, which stays empty.
        Assert.Empty(Inventory.instance.items);
        Restart();
        Run("drag PoolHero0 SelectedHero0");
        Assert.Equal("Weapon2", Get<EquipmentManager>("Mage(Clone)").GetEquipment(0).name);
    }

    /// <summary>
    /// A slot whose hero is swapped opens the new hero's panel, not the one it made before.
    /// </summary>
    [Fact]
    public void SwappingTheHeroOfAnOpenAbilitySlotOpensTheNewHerosPanel()
    {
        Run("click AbilityHero0", "drag PoolHero0 SelectedHero0", "click AbilityHero0");
        Assert.True(Find("MageAbilityPanel(Clone)").activeInHierarchy);
        // The Knight's panel made by the first click is gone, so Find throws.
        Assert.Throws<System.ArgumentException>(() => Find("KnightAbilityPanel(Clone)"));
    }

    [Fact]
    public void ClickingAPortraitDescribesItsHero()
    {
        Assert.False(Find("HeroDescriptionPanel").activeSelf);

        Run("click PoolHero0");
        Assert.True(Find("HeroDescriptionPanel").activeSelf);
        Assert.Equal("MagePortrait", SpriteOf("HeroImage"));
        Assert.Equal("The mage of the camp.", TextOf("HeroDescriptionText"));
        Run("click SelectedHero1");
        Assert.Equal("RangerPortrait", SpriteOf("HeroImage"));
        Assert.Equal("The ranger of the camp.", TextOf("HeroDescriptionText"));

        // After closing, a click on the empty pool slot 2 does not open the description again.
        Run("click CloseHeroDescription", "click PoolHero2");
        Assert.False(Find("HeroDescriptionPanel").activeSelf);
    }

    [Fact]
    public void AHeroSlotOfTheAbilityScreenShowsOnlyThatHeroWithItsPanelAndPoints()
    {
        KnightToLevelTwo();
        // The highlighter shows while the knight has unspent points.
        Assert.True(Get<Image>("AbilityButtonHighlighter").enabled);

        // Choosing slot 1 shows only the Ranger, opens its panel, marks the slot yellow and shows
        // the Ranger's 0 points.
        Run("click AbilityHero1");
        Assert.False(Find("Knight(Clone)").activeSelf);
        Assert.True(Find("Ranger(Clone)").activeSelf);
        Assert.True(Find("RangerAbilityPanel(Clone)").activeInHierarchy);
        Assert.Equal(Color.yellow, Get<Image>("AbilityHero1").color);
        Assert.Equal("0", TextOf("SkillPoints1"));

        // Going back destroys the Ranger's panel rather than hiding it, so Find throws, and the
        // colours and points follow the Knight.
        Run("click AbilityHero0");
        Assert.True(Find("Knight(Clone)").activeSelf);
        Assert.False(Find("Ranger(Clone)").activeSelf);
        Assert.Throws<System.ArgumentException>(() => Find("RangerAbilityPanel(Clone)"));
        Assert.True(Find("KnightAbilityPanel(Clone)").activeInHierarchy);
        Assert.Equal(Color.white, Get<Image>("AbilityHero1").color);
        Assert.Equal(Color.yellow, Get<Image>("AbilityHero0").color);
        Assert.Equal("2", TextOf("SkillPoints0"));
    }

    [Fact]
    public void AbilityButtonsShowDetailsAndTheUpgradeButtonSpendsPointsUntilNoneAreLeft()
    {
        KnightToLevelTwo();
        Run("click AbilityHero0", "click KnightBlast");
        Assert.Equal("The KnightBlast ability.", TextOf("AbilityDescriptionText"));
        Assert.Equal("Duration: <b><color=#FFB024>2</color></b>", TextOf("MainStat"));
        Assert.Equal("Damage: <b><color=#FFB024>10</color></b>", TextOf("SecondStat"));
        // There is no upgrade button on the ability itself; KnightGuard needs level 3, one more
        // than the knight has.
        Assert.False(Find("UpgradeButton").activeSelf);
        Run("click KnightGuard");
        Assert.Equal("Ability is locked", TextOf("MainStat"));
        Assert.Equal("Needed hero level: 3", TextOf("SecondStat"));

        Run("click KnightBlastDuration");
        Assert.Equal("0/3", TextOf("AbilityLevel"));
        Assert.Equal("KnightBlastDurationIcon", SpriteOf("AbilityImage"));
        // One upgrade costs one point, 2 to 1, shows on both level labels and is saved at once as
        // the int 1 in its own file.
        Run("click UpgradeButton");
        Assert.Equal("1/3", TextOf("AbilityLevel"));
        Assert.Equal("1/3", TextOf("KnightBlastDurationLevel"));
        Assert.Equal("Duration: <b><color=#FFB024>1</color></b>>>2 seconds", TextOf("MainStat"));
        Assert.Equal("1", TextOf("SkillPoints0"));
        Assert.Equal(1, ReadInt(SaveFile("UpgradeKnightBlastDurationKnightBlastDuration")));

        // Only one point is left, so the second click changes nothing: 2/3, 0 points, and the
        // highlighter goes off.
        Run("click UpgradeButton", "click UpgradeButton");
        Assert.Equal("2/3", TextOf("AbilityLevel"));
        Assert.Equal("0", TextOf("SkillPoints0"));
        Assert.Equal(2, KnightUpgrade(0, 0).upgradeLevel);
        Assert.False(Get<Image>("AbilityButtonHighlighter").enabled);
    }

    [Fact]
    public void ResettingUpgradesRefundsThePointsForGoldOrWarnsWithoutIt()
    {
        KnightToLevelTwo();
        Run("click AbilityHero0", "click KnightBlastDuration", "click UpgradeButton", "click KnightExplode", "click UpgradeButton");
        Assert.Equal("0", TextOf("SkillPoints0"));

        // 19 gold is short of the reset: a sound, a message, and KnightExplode still at 1/2; the
        // message is gone after 4 s.
        Run("call Inventory Inventory.AddGOLD 19", "click ResetUpgrades");
        Assert.Contains("Sound: NotEnoughGold", Output.ToString());
        Assert.Equal("Not enough Gold!", TextOf("MessageText"));
        Assert.Equal("1/2", TextOf("KnightExplodeLevel"));
        Run("wait 4");
        Assert.Throws<System.ArgumentException>(() => Find("Message(Clone)"));

        // With 30 gold the reset works and leaves 10, so it costs 20, which is also why 19 failed;
        // both points come back and both levels shown are 0.
        Run("call Inventory Inventory.AddGOLD 11", "click ResetUpgrades");
        Assert.Equal("2", TextOf("SkillPoints0"));
        Assert.Equal("0/3", TextOf("KnightBlastDurationLevel"));
        Assert.Equal("0/2", TextOf("KnightExplodeLevel"));
        Assert.Equal(0, KnightUpgrade(0, 1).upgradeLevel);
        Assert.Equal(Color.white, Get<Image>("AbilityHero0").color);
        Assert.Equal("10", TextOf("GoldText"));
    }

    [Fact]
    public void TheEquipmentScreenShowsAHeroAndEquipsAndUnequipsItsItems()
    {
        // With no hero picked both heroes are active, so equipping only logs the warning and
        // Weapon2 stays in slot 0.
        Run("call Inventory Inventory.Add Weapon2", "click InventorySlot0", "click EquipButton");
        Assert.Contains("To Many Heros are aktive at the same time", Output.ToString());
        Assert.Equal("Weapon2Icon", SpriteOf("InventorySlot0"));

        // EquipHero0 shows the Knight alone with its base values: level 0, power 12, armor 3, exp
        // 0.
        Run("click EquipHero0");
        Assert.False(Find("Ranger(Clone)").activeSelf);
        Assert.Equal("OldWeaponIcon", SpriteOf("EquippedWeapon"));
        Assert.Equal("0", TextOf("LevelText"));
        Assert.Equal("12", TextOf("PowerText"));
        Assert.Equal("3", TextOf("ArmorText"));
        Assert.Equal("0", TextOf("ExpText"));

        Run("click InventorySlot0");
        Assert.True(Get<Canvas>("WeaponPanel").enabled);
        Assert.Equal("Weapon2", TextOf("ItemNameText"));
        Assert.Equal("Level: 2", TextOf("ItemLevelText"));
        Assert.Equal("15", TextOf("ItemPowerText"));
        Assert.True(Find("LevelBorder").activeSelf);
        // An inventory item offers Equip but no Unequip; LevelBorder shows for Weapon2 and later
        // not for Weapon0.
        Assert.False(Find("UnequipButton").activeSelf);
        // Equipping gives power 25, empties slot 0 and closes the panel.
        Run("click EquipButton");
        Assert.Equal("25", TextOf("PowerText"));
        Assert.Equal("Weapon2Icon", SpriteOf("EquippedWeapon"));
        Assert.False(Get<Image>("InventorySlot0").enabled);
        Assert.False(Get<Canvas>("WeaponPanel").enabled);

        Run("call Inventory Inventory.Add Weapon0", "click InventorySlot0");
        Assert.False(Find("LevelBorder").activeSelf);
        // A worn item offers Unequip but no Equip; unequipping restores power 12 and the old
        // weapon, and Weapon2 goes to slot 1 behind Weapon0.
        Run("click EquippedWeapon");
        Assert.False(Find("EquipButton").activeSelf);
        Run("click UnequipButton");
        Assert.Equal("12", TextOf("PowerText"));
        Assert.Equal("OldWeaponIcon", SpriteOf("EquippedWeapon"));
        Assert.Equal("Weapon2Icon", SpriteOf("InventorySlot1"));
    }

    [Fact]
    public void DraggingEquipsAndUnequipsButNotTheDefaultItems()
    {
        // Armor2 dragged onto the panel is worn at once, armor 3 to 8.
        Run("click EquipHero0", "call Inventory Inventory.Add Armor2", "drag InventorySlot0 EquipmentPanel");
        Assert.Equal("Armor2Icon", SpriteOf("EquippedArmor"));
        Assert.Equal("8", TextOf("ArmorText"));
        Assert.False(Get<Image>("InventorySlot0").enabled);
        // Equip on the panel the drag left open makes no second Armor2.
        Run("click EquipButton");
        Assert.False(Get<Image>("InventorySlot0").enabled);

        // Dragging worn armor onto the inventory puts the default armor back and Armor2 into slot
        // 0.
        Run("drag EquippedArmor InventoryPanel");
        Assert.Equal("OldArmorIcon", SpriteOf("EquippedArmor"));
        Assert.Equal("3", TextOf("ArmorText"));
        Assert.Equal("Armor2Icon", SpriteOf("InventorySlot0"));

        // Default boots cannot be unequipped: nothing enters the inventory and the dragged boots
        // return under EquipmentPanel.
        Run("drag EquippedBoots InventoryPanel");
        Assert.Equal("OldBootsIcon", SpriteOf("EquippedBoots"));
        Assert.False(Get<Image>("InventorySlot1").enabled);
        Assert.Equal("EquipmentPanel", Find("EquippedBoots").transform.parent.name);

        // A second copy equipped from the inventory swaps with the worn one.
        Run("drag InventorySlot0 EquipmentPanel", "call Inventory Inventory.Add Armor2", "click InventorySlot0", "click EquipButton");
        Assert.Equal("Armor2Icon", SpriteOf("EquippedArmor"));
        Assert.Equal("Armor2Icon", SpriteOf("InventorySlot0"));
        Assert.False(Get<Image>("InventorySlot1").enabled);
    }

    [Fact]
    public void TheInventoryHoldsSixItemsTurnsMoreIntoGoldAndIsSavedAsJson()
    {
        // Seven items for six slots: the first six fill slots 0 to 5, and Ring5, the seventh, is
        // turned into 60 gold with a warning.
        string[] items = { "Weapon0", "Armor0", "Boots0", "Ring0", "Weapon2", "Armor2", "Ring5" };
        foreach (string item in items)
        {
            Run("call Inventory Inventory.Add " + item);
        }
        Assert.Equal("Armor2Icon", SpriteOf("InventorySlot5"));
        Assert.Equal("60", TextOf("GoldText"));
        Assert.Equal("Warning: Inventory Full!", TextOf("MessageText"));
        Run("wait 4");
        Assert.Throws<System.ArgumentException>(() => Find("Message(Clone)"));

        // Removing Armor0 from slot 1 moves the later items up one slot and frees slot 5.
        Run("call Inventory Inventory.Remove Armor0");
        Assert.Equal("Boots0Icon", SpriteOf("InventorySlot1"));
        Assert.False(Get<Image>("InventorySlot5").enabled);

        // After the restart the gold is in the JSON save and the items come back in their order.
        Restart();
        Assert.Contains("\"GOLD\":60", File.ReadAllText(SaveFile("Inventory")));
        Assert.Equal("Weapon0Icon", SpriteOf("InventorySlot0"));
        Assert.Equal("Armor2Icon", SpriteOf("InventorySlot4"));
        Assert.False(Get<Image>("InventorySlot5").enabled);
        Assert.Equal("60", TextOf("GoldText"));
    }

    [Fact]
    public void TheShopSellsARandomFittingItemForItsPriceOnlyWithEnoughGold()
    {
        // Opening the dialog spends nothing; 59 gold covers the weapon price of 30.
        Run("call Inventory Inventory.AddGOLD 59", "click ShopWeapon");
        Assert.Equal("59", TextOf("GoldText"));
        Assert.True(Find("BuyItemDialog").activeSelf);
        Assert.Equal("Weapon", TextOf("BuyItemType"));
        Assert.Equal("30", TextOf("BuyItemPrice"));
        Assert.Equal("ShopWeaponIcon", SpriteOf("BuyItemImage"));

        // Confirming buys the weapon and leaves 59 - 30 = 29.
        Run("click ConfirmBuy");
        Assert.False(Find("BuyItemDialog").activeSelf);
        Assert.Equal("Weapon0Icon", SpriteOf("ShopInventorySlot0"));
        Assert.Equal("29", TextOf("GoldText"));

        // With 29 gold the ring dialog does not open and the gold is unchanged.
        Run("click ShopRing");
        Assert.False(Find("BuyItemDialog").activeSelf);
        Assert.Equal(29, Inventory.instance.GetGOLD());
    }

    [Fact]
    public void SellingAnItemInTheShopPaysItsValueAndRemovesIt()
    {
        Run("call Inventory Inventory.Add Ring2", "click ShopInventorySlot0");
        Assert.True(Get<Canvas>("ShopPanel").enabled);
        Assert.Equal("Ring2", TextOf("ShopItemNameText"));
        Assert.Equal("30", TextOf("ShopItemValueText"));

        // Ring2's value of 30 is paid, the item leaves both slot and list, the panel closes and
        // the sell sound plays.
        Run("click SellButton");
        Assert.Equal("30", TextOf("GoldText"));
        Assert.False(Get<Image>("ShopInventorySlot0").enabled);
        Assert.Empty(Inventory.instance.items);
        Assert.False(Get<Canvas>("ShopPanel").enabled);
        Assert.Contains("Sound: Sell", Output.ToString());
    }

    [Fact]
    public void TheMapColoursWonLevelsHighlightsTheClickedOneAndLoadsItsBattle()
    {
        // Level1's save byte set to 1 before the restart makes it won: green, Level2 shown, Level3
        // still hidden, and no level picked.
        File.WriteAllBytes(SaveFile("LevelLevel1"), new byte[] { 1 });
        Restart();
        Assert.Equal(Color.green, Get<Image>("Level1").color);
        Assert.True(Find("Level2").activeSelf);
        Assert.False(Find("Level3").activeSelf);
        Assert.Equal("Select a Level", TextOf("LevelDescriptionText"));
        Assert.False(Find("BattleButton").activeSelf);

        // The clicked level turns yellow with its details; picking another turns the earlier one
        // white.
        Run("click Level2");
        Assert.Equal(Color.yellow, Get<Image>("Level2").color);
        Assert.Equal("Level 2", TextOf("LevelNumberText"));
        Assert.Equal("Clear the camp, part 2", TextOf("LevelDescriptionText"));
        Assert.Equal("4", TextOf("EnemyLevelText"));
        Run("click Level1");
        Assert.Equal(Color.yellow, Get<Image>("Level1").color);
        Assert.Equal(Color.white, Get<Image>("Level2").color);

        // The scene load is not reported until time passes, so the wait is needed before scene 1
        // and its enemies exist.
        Run("click BattleButton");
        Assert.DoesNotContain("Scene loaded: 1", Output.ToString());
        Run("wait 0.1");
        Assert.Contains("Scene loaded: 1", Output.ToString());
        Assert.True(Find("Enemy1").activeSelf);
    }

    [Fact]
    public void SettingsChangeTheMixerAndQualityAndAreLoadedAfterSaving()
    {
        // The slider values go straight into the mixer's exposed parameters and the dropdown index
        // into the quality level.
        Run("slider EffectsSlider -20", "slider MusicSlider -35", "dropdown QualityDropdown 2");
        Assert.True(Game.Data.mixer.GetFloat("SoundEffectsVol", out float effects));
        Assert.Equal(-20f, effects);
        Assert.True(Game.Data.mixer.GetFloat("MusicVol", out float music));
        Assert.Equal(-35f, music);
        Assert.Equal(2, QualitySettings.GetQualityLevel());

        Run("click SaveSettings");
        Restart();
        // After saving and restarting, the saved values come back on the sliders, dropdown,
        // quality and mixer once a little time has passed.
        Run("wait 0.1");
        Assert.Equal(-20f, Get<Slider>("EffectsSlider").value);
        Assert.Equal(-35f, Get<Slider>("MusicSlider").value);
        Assert.Equal(2, Get<Dropdown>("QualityDropdown").value);
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.True(Game.Data.mixer.GetFloat("MusicVol", out music));
        Assert.Equal(-35f, music);
    }

    [Fact]
    public void TheSpeedButtonTogglesAndSavesTheGameSpeedAndPauseStopsTime()
    {
        Run("click Level1", "click BattleButton", "wait 0.2");
        Assert.Equal("1", TextOf("SpeedText"));
        // The speed button toggles 1 to 2, colours the label yellow and sets timeScale.
        Run("click GameSpeed");
        Assert.Equal("2", TextOf("SpeedText"));
        Assert.Equal(Color.yellow, Get<Text>("SpeedLabel").color);
        Assert.Equal(2f, Time.timeScale);

        Restart();
        Run("click Level1", "click BattleButton", "wait 0.2");
        // The chosen speed 2 survives the restart.
        Assert.Equal("2", TextOf("SpeedText"));
        Assert.Equal(2f, Time.timeScale);
        ChangeGamePlaySpeed speed = Get<ChangeGamePlaySpeed>("GameSpeed");
        // Casting slows time to 0.3; ResetToCurrentSpeed goes back to the chosen 2, while
        // ChangeToBaseSpeed sets 1 and resets the label.
        speed.SlowGameWhileCasting();
        Assert.Equal(0.3f, Time.timeScale);
        speed.ResetToCurrentSpeed();
        Assert.Equal(2f, Time.timeScale);
        speed.ChangeToBaseSpeed();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("1", TextOf("SpeedText"));
        Assert.Equal(Color.white, Get<Text>("SpeedLabel").color);

        // Pause stops time; unpause goes back to the current speed, now 1.
        Run("click PauseButton");
        Assert.Equal(0f, Time.timeScale);
        Run("click UnpauseButton");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ResettingAllDataClearsProgressAndReloadsTheMenu()
    {
        File.WriteAllBytes(SaveFile("LevelLevel1"), new byte[] { 1 });
        KnightToLevelTwo();
        // Progress of every kind is made first: a won level, a knight upgrade, a worn Weapon2, an
        // inventory item and gold, and the introduction closed.
        Run("click CloseIntroduction", "click AbilityHero0", "click KnightExplode", "click UpgradeButton");
        Run("click EquipHero0", "call Inventory Inventory.Add Weapon2", "drag InventorySlot0 EquipmentPanel");
        Run("call Inventory Inventory.Add Ring0", "call Inventory Inventory.AddGOLD 50");
        Assert.True(Find("Level2").activeSelf);
        Assert.False(Find("IntroductionPanel").activeSelf);

        // The reset reloads scene 0 and clears all of it, the knight back to level 0 and power 12.
        Run("click ResetAllButton", "wait 0.2");
        Assert.Contains("Scene loaded: 0", Output.ToString());
        Assert.Equal(0, KnightUpgrade(0, 1).upgradeLevel);
        Assert.True(Find("IntroductionPanel").activeSelf);
        Assert.False(Find("Level2").activeSelf);
        Assert.Equal(Color.white, Get<Image>("Level1").color);
        Assert.Equal("0", TextOf("GoldText"));
        Assert.False(Get<Image>("InventorySlot0").enabled);
        Assert.Equal("0", TextOf("SkillPoints0"));
        Run("click EquipHero0");
        Assert.Equal("OldWeaponIcon", SpriteOf("EquippedWeapon"));
        Assert.Equal("0", TextOf("LevelText"));
        Assert.Equal("12", TextOf("PowerText"));
    }

    [Fact]
    public void ExperienceGivesEachHeroItsOwnLevelAndSkillPointsAfterLoading()
    {
        Run("call Knight(Clone) Player.AddPlayerExp 76");
        // Points only change once the game is loaded again.
        Assert.Equal("0", TextOf("SkillPoints0"));

        Restart();
        // The experience is saved as the int 76; after loading, 76 makes level 2 with 1 left over,
        // and the Ranger keeps level 0 and 0 points.
        Assert.Equal(76, ReadInt(SaveFile("PlayerData" + CharakterID.Knight)));
        Assert.Equal("2", TextOf("SkillPoints0"));
        Assert.Equal("0", TextOf("SkillPoints1"));
        Run("click EquipHero0");
        Assert.Equal("2", TextOf("LevelText"));
        Assert.Equal("1", TextOf("ExpText"));
        Run("click EquipHero1");
        Assert.Equal("0", TextOf("LevelText"));
    }
}
