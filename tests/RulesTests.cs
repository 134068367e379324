/*
 * Drives the game through the test harness (Run commands, Restart, RestartWith) and checks its
 * rules through on-screen text, sprites and component state. Each test sets up state with
 * console-style commands or by writing save files before a boot. It often restarts so that values
 * are read back from disk, then asserts what the UI and components show. Tests share the save
 * folder and Game.Data, and some change that data directly: upgrade levels and the shop's item
 * list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules the game rests on: experience and skill points, damage, stats, the full inventory, save
/// files, the shop's random item, the upgrade button and the game speed.
/// </summary>
public class RulesTests : GameTest
{
    /// <summary>
    /// Quits (which saves), puts a file in the save folder as another run would have left it, and
    /// starts again.
    /// </summary>
    private void RestartWith(params (string Name, byte[] Data)[] files)
    {
        // Quitting saves, so the files are written only afterwards; otherwise that save could
        // overwrite them before the next boot reads them.
        EngineHost.Quit();
        foreach ((string name, byte[] data) in files)
        {
            File.WriteAllBytes(SaveFile(name), data);
        }
        // Booting again from the same folder makes the new run load the files just written.
        Game.Boot(SaveFolder);
    }

    private static byte[] Ints(params int[] values)
    {
        // Each int becomes its BitConverter bytes in machine byte order, so Ints(a, b) gives eight
        // bytes with a first; the binary save files are built this way.
        return values.SelectMany(BitConverter.GetBytes).ToArray();
    }

    private static int IdOf(string item)
    {
        // First throws when no item has that name, so a misspelled name fails here instead of
        // yielding a wrong id.
        return Game.Data.allItems.items.First(i => i.name == item).GetItemID();
    }

    [Fact]
    public void LevelsNeedMoreExperienceThanTheirCostStopAtTheCapAndLoseSpentUpgradePoints()
    {
        // After the restart the knight, given 25 experience, shows no skill point and the ranger,
        // given 26, shows one.
        Run("call Knight(Clone) Player.AddPlayerExp 25", "call Ranger(Clone) Player.AddPlayerExp 26");
        Restart();
        Assert.Equal("0", TextOf("SkillPoints0"));
        Assert.Equal("1", TextOf("SkillPoints1"));

        Run("call Knight(Clone) Player.AddPlayerExp 18466", "call Ranger(Clone) Player.AddPlayerExp 1000000");
        // Upgrade levels are written straight into the shared hero data before the restart, so the
        // points shown afterwards count them as already spent.
        List<PlayerAblityUpgrade> upgrades = Game.Data.heroes[0].characterAbilities[0].upgrades;
        upgrades[0].upgradeLevel = 3;
        upgrades[1].upgradeLevel = 2;
        Restart();
        Run("click EquipHero0");
        Assert.Equal("24", TextOf("LevelText"));
        Assert.Equal("1622", TextOf("ExpText"));
        Assert.Equal("19", TextOf("SkillPoints0"));
        Run("click EquipHero1");
        Assert.Equal("25", TextOf("LevelText"));
        Assert.Equal("MAX", TextOf("ExpText"));
        // At the level cap the bar is drawn full and the text reads MAX instead of a number.
        Assert.Equal(1f, Get<Image>("ExpBar").fillAmount);
        Assert.Equal("25", TextOf("SkillPoints1"));
    }

    [Fact]
    public void ArmorReducesDamageUpToTwentyPercentAndDeathHappensOnce()
    {
        // Armor5 goes onto the ranger only, giving it armor 14, yet both heroes drop from 100 to
        // 60 on a 50 hit, so the reduction stops at twenty percent.
        Run("click EquipHero1", "call Inventory Inventory.Add Armor5", "drag InventorySlot0 EquipmentPanel");
        Restart();
        PlayerStats knight = Get<PlayerStats>("Knight(Clone)"), ranger = Get<PlayerStats>("Ranger(Clone)");
        Assert.Equal(14, ranger.armor.GetValue());
        int damaged = 0, died = 0;
        knight.OnDamaged += () => damaged++;
        knight.OnHealthReachedZero += () => died++;

        knight.TakeDamage(50);
        ranger.TakeDamage(50);
        Assert.Equal(60, knight.currentHealth);
        Assert.Equal(60, ranger.currentHealth);
        Assert.Equal(0.6f, knight.healthImage.fillAmount);
        // A 7 hit costs 6 health: reduced by twenty percent it is 5.6, and the fraction is not
        // simply dropped.
        knight.TakeDamage(7);
        Assert.Equal(54, knight.currentHealth);
        // Negative damage leaves health at 54 and raises no OnDamaged, since the count stays 2
        // after three calls.
        knight.TakeDamage(-20);
        Assert.Equal(54, knight.currentHealth);
        Assert.Equal(2, damaged);
        // Healing stops at the 100 maximum.
        knight.Heal(1000);
        Assert.Equal(100, knight.currentHealth);

        // The second lethal hit still raises OnDamaged, taking the count to 4, but
        // OnHealthReachedZero fires only once.
        knight.TakeDamage(150);
        knight.TakeDamage(150);
        Assert.True(knight.isDead);
        Assert.Equal(1, died);
        Assert.Equal(4, damaged);
        Assert.True(knight.GetComponent<Animator>().parameters.ContainsKey("Die"));
        Assert.False(knight.GetComponent<ShootWithParticles>().enabled);
        Assert.False(ranger.isDead);
    }

    [Fact]
    public void EquipmentModifiersComeOffExactlyAsTheyWentOn()
    {
        // Two copies of Weapon0 are added so that swapping a weapon for an identical one can be
        // checked.
        Run("click EquipHero0", "call Inventory Inventory.Add Weapon0", "call Inventory Inventory.Add Weapon0", "call Inventory Inventory.Add Ring0");
        Run("drag InventorySlot0 EquipmentPanel");
        Assert.Equal("15", TextOf("PowerText"));
        // Power stays 15 after the swap, so the old copy's modifier comes off before the new one
        // goes on.
        Run("drag InventorySlot0 EquipmentPanel");
        Assert.Equal("15", TextOf("PowerText"));
        Assert.Equal("Weapon0Icon", SpriteOf("InventorySlot1"));

        // The ring adds attack speed 10 and no power.
        Run("drag InventorySlot0 EquipmentPanel");
        Assert.Equal("15", TextOf("PowerText"));
        Assert.Equal(10, Get<PlayerStats>("Knight(Clone)").attackSpeedModifier.GetValue());
        // Unequipping both brings power back to 12 and attack speed to 0.
        Run("drag EquippedWeapon InventoryPanel", "drag EquippedRing InventoryPanel");
        Assert.Equal("12", TextOf("PowerText"));
        Assert.Equal("3", TextOf("ArmorText"));
        Assert.Equal(0, Get<PlayerStats>("Knight(Clone)").attackSpeedModifier.GetValue());
    }

    [Fact]
    public void AFullInventoryStillSwapsOnEquippingButTurnsAnUnequippedItemIntoGold()
    {
        // Weapon2 is equipped first, so the six items added next fill the inventory on their own.
        Run("click EquipHero0", "call Inventory Inventory.Add Weapon2", "drag InventorySlot0 EquipmentPanel");
        foreach (string item in new[] { "Weapon0", "Armor0", "Armor2", "Boots0", "Boots2", "Ring0" })
        {
            Run("call Inventory Inventory.Add " + item);
        }
        Assert.True(Inventory.instance.IsInventoryFull());

        // Equipping from a full inventory still swaps: Weapon2 lands in the last slot and no gold
        // is paid.
        Run("drag InventorySlot0 EquipmentPanel");
        Assert.Equal("15", TextOf("PowerText"));
        Assert.Equal("Weapon2Icon", SpriteOf("InventorySlot5"));
        Assert.Equal("0", TextOf("GoldText"));

        // With nowhere to put it, the unequipped Weapon0 is sold for 10 gold, a warning shows and
        // the slot shows OldWeaponIcon.
        Run("drag EquippedWeapon InventoryPanel");
        Assert.Equal("12", TextOf("PowerText"));
        Assert.Equal("OldWeaponIcon", SpriteOf("EquippedWeapon"));
        Assert.DoesNotContain(Inventory.instance.items, i => i.name == "Weapon0");
        Assert.Equal("10", TextOf("GoldText"));
        Assert.Equal("Warning: Inventory Full!", TextOf("MessageText"));
    }

    [Fact]
    public void TheInventoryJsonFileIsReadBackAndAnUnreadableOneIgnored()
    {
        // The 999 between two real ids loads no item and leaves no gap: Ring5 sits in slot 1 and
        // slot 2 stays disabled.
        RestartWith(("Inventory", System.Text.Encoding.UTF8.GetBytes("{\"ItemID\":[" + IdOf("Weapon2") + ",999," + IdOf("Ring5") + "],\"GOLD\":45}")));
        Assert.Equal("Weapon2Icon", SpriteOf("InventorySlot0"));
        Assert.Equal("Ring5Icon", SpriteOf("InventorySlot1"));
        Assert.False(Get<Image>("InventorySlot2").enabled);
        Assert.Equal("45", TextOf("GoldText"));

        // A truncated JSON leaves an empty inventory and zero gold, with no exception text in the
        // output.
        RestartWith(("Inventory", System.Text.Encoding.UTF8.GetBytes("{\"ItemID\":[2,")));
        Assert.Empty(Inventory.instance.items);
        Assert.Equal("0", TextOf("GoldText"));
        Assert.DoesNotContain("Exception", Output.ToString());
    }

    [Fact]
    public void BinarySaveFilesAreReadBackAndFilesOfAnotherLengthIgnored()
    {
        // The knight's file holds four ints and the ranger's three. Only the knight's loads,
        // giving power 25 and Boots2, while the ranger keeps power 12.
        RestartWith(("EquipmentKnight", Ints(IdOf("Weapon2"), 0, IdOf("Boots2"), 0)), ("EquipmentRanger", Ints(IdOf("Weapon2"), 0, 0)),
            ("MenuIntroduction", new byte[] { 1 }), ("Music", new byte[] { 0, 0, 160, 193 }));
        Assert.False(Find("IntroductionPanel").activeSelf);
        Run("click EquipHero0");
        Assert.Equal("25", TextOf("PowerText"));
        Assert.Equal("Boots2Icon", SpriteOf("EquippedBoots"));
        Run("click EquipHero1");
        Assert.Equal("12", TextOf("PowerText"));
        Run("wait 0.1");
        Assert.Equal(-10f, Get<Slider>("MusicSlider").value);
    }

    [Fact]
    public void TheShopDrawsOnlyItemsOfTheSlotUpToTheHeroLevelAndNothingCostsNoGold()
    {
        AllItems all = Game.Data.allItems;
        HashSet<string> Draws(int level, EquipmentSlot slot)
        {
            // Sixty draws collect the distinct names returned, so each assertion checks which
            // items can turn up for that level and slot.
            return new HashSet<string>(Enumerable.Range(0, 60).Select(_ => all.GetRandomItem(level, slot).name));
        }
        Assert.Equal(new HashSet<string> { "Weapon0" }, Draws(0, EquipmentSlot.Weapon));
        Assert.Equal(new HashSet<string> { "Armor0", "Armor2" }, Draws(4, EquipmentSlot.Armor));
        Assert.Equal(new HashSet<string> { "Boots0", "Boots2", "Boots5" }, Draws(5, EquipmentSlot.Boots));
        // A negative level draws nothing and returns null.
        Assert.Null(all.GetRandomItem(-1, EquipmentSlot.Ring));

        // With Ring0 removed from the shared list, the shop finds no ring to sell, so the 30 gold
        // stays and nothing is added.
        all.items.RemoveAll(i => i.name == "Ring0");
        Run("call Inventory Inventory.AddGOLD 30", "click ShopRing", "click ConfirmBuy");
        Assert.Equal("30", TextOf("GoldText"));
        Assert.Empty(Inventory.instance.items);
    }

    [Fact]
    public void TheUpgradeButtonHidesAtMaxLevelAndForLockedUpgrades()
    {
        // With 147 experience, two clicks on the upgrade take KnightExplode to 2/2 and leave one
        // point.
        Run("call Knight(Clone) Player.AddPlayerExp 147");
        Restart();
        Run("click AbilityHero0", "click KnightExplode", "click UpgradeButton");
        Assert.True(Find("UpgradeButton").activeSelf);
        Run("click UpgradeButton");
        Assert.Equal("2/2", TextOf("AbilityLevel"));
        Assert.False(Find("UpgradeButton").activeSelf);
        Assert.Equal("1", TextOf("SkillPoints0"));

        // Selecting another upgrade checks the button again: it stays hidden for the maxed
        // KnightExplode and shows for KnightGuardCooldown.
        Run("click KnightBlast", "click KnightExplode");
        Assert.False(Find("UpgradeButton").activeSelf);
        Run("click KnightGuardCooldown");
        Assert.True(Find("UpgradeButton").activeSelf);

        Run("click AbilityHero1", "click RangerGuardCooldown");
        Assert.Equal("Upgrade is locked", TextOf("MainStat"));
        Assert.False(Find("UpgradeButton").activeSelf);
    }

    [Fact]
    public void TheSpeedFileHoldsTheChosenSpeedAndAnOddOrUnreadableOneFallsBack()
    {
        // File "1" holds the speed as four float bytes; 3 loads as speed 3 with a yellow label.
        RestartWith(("1", BitConverter.GetBytes(3f)));
        Run("click Level1", "click BattleButton", "wait 0.2");
        Assert.Equal("3", TextOf("SpeedText"));
        Assert.Equal(Color.yellow, Get<Text>("SpeedLabel").color);
        Assert.Equal(3f, Time.timeScale);
        // One click from 3 goes back to 1 and writes 1f to the file.
        Run("click GameSpeed");
        Assert.Equal("1", TextOf("SpeedText"));
        Assert.Equal(Color.white, Get<Text>("SpeedLabel").color);
        Assert.Equal(1f, BitConverter.ToSingle(File.ReadAllBytes(SaveFile("1")), 0));

        // A two-byte file cannot hold a float, so the speed falls back to 1.
        RestartWith(("1", new byte[] { 0, 0 }));
        Run("click Level1", "click BattleButton", "wait 0.2");
        Assert.Equal("1", TextOf("SpeedText"));
        // Going back to the menu loads scene 0 and resets the time scale to 1.
        Run("click GameSpeed", "click BackToMenu", "wait 0.2");
        Assert.Contains("Scene loaded: 0", Output.ToString());
        Assert.Equal(1f, Time.timeScale);
    }
}
