/*
 * Builds every game asset in code, so the rest of the program reads heroes, items, levels, sounds
 * and prefabs from this object's public fields. The constructor first makes the shared clips,
 * mixer snapshot, locked-ability asset and message prefab, then calls MakeItems, MakeLevels and
 * MakeHeroes in turn. Each asset comes from EngineHost.LoadAsset under a name, and its callback
 * fills the fields. MakeHeroes builds each hero's two abilities, its prefab and its ability panel,
 * and the prefab and panel both point back at those abilities and at one shared set of default
 * equipment.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Audio;
using UnityEngine.UI;
using static Inspector;

/// <summary>
/// The game's assets in their plainest form, made in code as Unity would load them: three heroes
/// with prefabs, abilities and ability panels, items of every slot, three levels, blank sprites and
/// clips.
/// </summary>
public class SampleData
{
    public CharakterData[] heroes;
    public AllItems allItems;
    public LevelData[] levels;
    public LockedAbility lockedAbility;
    public GameObject messagePrefab;
    public AudioClip errorSound;
    public AudioClip sellSound;
    public AudioMixer mixer;
    public AudioMixerSnapshot unpaused;

    /// <summary>
    /// The index of each name becomes the hero's CharakterID, so Knight is 0, Ranger 1 and Mage 2,
    /// and the names must stay in the enum's order.
    /// </summary>
    private static readonly string[] heroNames = { "Knight", "Ranger", "Mage" };

    public SampleData()
    {
        errorSound = new AudioClip { name = "NotEnoughGold" };
        sellSound = new AudioClip { name = "Sell" };
        mixer = new AudioMixer { name = "Master" };
        unpaused = new AudioMixerSnapshot { name = "Unpaused" };
        lockedAbility = EngineHost.LoadAsset<LockedAbility>("Locked", null);

        messagePrefab = EngineHost.NewPrefab("Message");
        AddImage(messagePrefab).color = Color.white;
        // The message image starts white and is set to fade toward Color.clear after a one-second
        // wait.
        messagePrefab.AddComponent<ImageColorLerpTo>().Set("lerpSpeed", 1f).Set("colorToLerpTo", Color.clear).Set("initialWaitTime", 1f);
        AddText(messagePrefab, "MessageText");

        MakeItems();
        MakeLevels();
        MakeHeroes();
    }

    private void MakeItems()
    {
        allItems = EngineHost.LoadAsset<AllItems>("AllItems", null);
        string[] slotNames = System.Enum.GetNames(typeof(EquipmentSlot));
        int[] levelsOfItems = { 0, 2, 5 };
        // One counter is shared by every item callback, so each item takes the next id in the
        // order its callback runs, starting at 1; none of the default items made in MakeHeroes
        // gets an id.
        int id = 1;
        // Four slots times three levels makes twelve items, one per slot and level.
        for (int slot = 0; slot < slotNames.Length; slot++)
        {
            for (int i = 0; i < levelsOfItems.Length; i++)
            {
                int level = levelsOfItems[i];
                allItems.items.Add(EngineHost.LoadAsset<Equipment>(slotNames[slot] + level, e =>
                {
                    e.Set("itemID", id++);
                    e.icon = BlankSprite(e.name + "Icon");
                    e.equipSlot = (EquipmentSlot)slot;
                    e.level = level;
                    // Value grows with level: levels 0, 2 and 5 are worth 10, 30 and 60.
                    e.value = 10 + 10 * level;
                    // Only the stat that matches the slot is set. A level-2 weapon gets 5 + 5 * 2
                    // = 15 power, a level-5 armor 12 armor, level-2 boots 20 movement speed, and a
                    // level-5 ring 35 attack speed and 5 life leech.
                    e.powerModifier = slot == 0 ? 5 + 5 * level : 0;
                    e.armorModifier = slot == 1 ? 2 + 2 * level : 0;
                    e.movementSpeedModifier = slot == 2 ? 10 + 5 * level : 0;
                    e.attackSpeedModifier = slot == 3 ? 10 + 5 * level : 0;
                    e.lifeLeech = slot == 3 ? level : 0;
                }));
            }
        }
    }

    private void MakeLevels()
    {
        levels = new LevelData[3];
        for (int i = 0; i < levels.Length; i++)
        {
            int number = i + 1;
            // Enemy level doubles the level number, giving 2, 4 and 6, and all three levels load
            // scene 1.
            levels[i] = EngineHost.LoadAsset<LevelData>("Level" + number, l => l
                .Set("levelNumber", "Level " + number)
                .Set("levelDescription", "Clear the camp, part " + number)
                .Set("enemyLevel", number * 2)
                .Set("levelToLoad", 1));
        }
    }

    private void MakeHeroes()
    {
        Dictionary<string, AbilityStat> statKinds = new Dictionary<string, AbilityStat>();
        // PlayerAbilityTimed.TriggerAbility finds the duration by comparing a stat's asset name
        // with Constants.DURATIONSTAT, so these assets are loaded under the constant names and
        // shared by every ability.
        foreach (string kind in new[] { Constants.DURATIONSTAT, Constants.DAMAGESTAT, Constants.COOLDOWNSTAT })
        {
            statKinds[kind] = EngineHost.LoadAsset<AbilityStat>(kind, null);
        }

        GameObject explosion = EngineHost.NewPrefab("Explosion");
        explosion.AddComponent<ParticleSystem>();
        GameObject moveHighlighter = EngineHost.NewPrefab("MoveHighlighter");
        AddImage(moveHighlighter);

        Equipment[] defaults = new Equipment[System.Enum.GetNames(typeof(EquipmentSlot)).Length];
        for (int slot = 0; slot < defaults.Length; slot++)
        {
            // These defaults fill empty slots in EquipmentManager. Only the weapon and armor
            // defaults carry a bonus, 2 power and 1 armor.
            defaults[slot] = EngineHost.LoadAsset<Equipment>("Old" + (EquipmentSlot)slot, e =>
            {
                e.icon = BlankSprite(e.name + "Icon");
                // A hidden item is not put back into the inventory when Equip or Unequip replaces
                // it.
                e.showInInventory = false;
                e.equipSlot = (EquipmentSlot)slot;
                e.powerModifier = slot == 0 ? 2 : 0;
                e.armorModifier = slot == 1 ? 1 : 0;
            });
        }

        heroes = new CharakterData[heroNames.Length];
        for (int h = 0; h < heroNames.Length; h++)
        {
            string heroName = heroNames[h];
            // Blast unlocks at level 0 with Duration 2 and Damage 10, so before upgrades it casts
            // for 2 seconds. Guard unlocks at level 3 with Cooldown 2 and Duration 10, so it lasts
            // 10 seconds.
            PlayerAbility blast = MakeAbility(heroName + "Blast", 0, statKinds, Constants.DURATIONSTAT, Constants.DAMAGESTAT);
            PlayerAbility guard = MakeAbility(heroName + "Guard", 3, statKinds, Constants.COOLDOWNSTAT, Constants.DURATIONSTAT);
            // Only Blast gets the Explode upgrade. It is added after the stat upgrade from
            // MakeAbility, so the panel lists the stat upgrade first.
            blast.upgrades.Add(EngineHost.LoadAsset<PlayerAbilityUpgradeExplode>(heroName + "Explode", u =>
            {
                u.aName = u.name;
                u.aSprite = BlankSprite(u.name + "Icon");
                u.maxUpgradeLevel = 2;
                u.description = "Explodes where the cast starts and ends.";
                u.Set("explodeOnStart", true).Set("explodeOnEnd", true).Set("TeleportDamagePrefab", explosion)
                    .Set("explosionRadius", 4).Set("damageMultiplierInPercent", 150f);
            }));

            CharakterData hero = EngineHost.LoadAsset<CharakterData>(heroName, d =>
            {
                // The charID names the hero's equipment save file, so each hero keeps its own
                // gear.
                d.charID = (CharakterID)h;
                d.heroName = heroName;
                d.heroImage = BlankSprite(heroName + "Portrait");
                d.heroDescription = "The " + heroName.ToLower() + " of the camp.";
                d.heroColor = Color.white;
                d.MovaAndAttackHighlighter = moveHighlighter;
                d.characterAbilities = new PlayerAbility[] { blast, guard };
            });
            // The prefab and panel are attached after LoadAsset returns, because both need the
            // finished hero and its abilities.
            hero.CharakterPrefab = MakeHeroPrefab(hero, defaults);
            hero.abilityPanel = MakeAbilityPanel(heroName, hero.characterAbilities);
            heroes[h] = hero;
        }
    }

    /// <summary>
    /// Each ability has two stats and a stat upgrade of its first stat.
    /// </summary>
    private PlayerAbility MakeAbility(string name, int levelToUnlock, Dictionary<string, AbilityStat> statKinds, string firstStat, string secondStat)
    {
        PlayerAbilityTimed ability = EngineHost.LoadAsset<PlayerAbilityTimed>(name, a =>
        {
            a.aName = a.name;
            a.aSprite = BlankSprite(a.name + "Icon");
            a.levelToUnlockAbility = levelToUnlock;
            a.description = "The " + a.name + " ability.";
            // The first stat starts at 2 and the second at 10, and only the first stat gets a stat
            // upgrade, worth 1 per step.
            a.stats.Add(new AbilityStats { abilityStat = statKinds[firstStat] }.Set("baseAmount", 2f));
            a.stats.Add(new AbilityStats { abilityStat = statKinds[secondStat] }.Set("baseAmount", 10f));
        });
        ability.upgrades.Add(EngineHost.LoadAsset<PlayerAbilityUpgradeStat>(name + firstStat, u =>
        {
            u.aName = u.name;
            u.aSprite = BlankSprite(u.name + "Icon");
            u.maxUpgradeLevel = 3;
            u.description = "More " + firstStat + ".";
            u.upgradeStat = new AbilityStats { abilityStat = statKinds[firstStat] }.Set("baseAmount", 1f);
        }));
        return ability;
    }

    private GameObject MakeHeroPrefab(CharakterData hero, Equipment[] defaults)
    {
        GameObject prefab = EngineHost.NewPrefab(hero.heroName);
        prefab.tag = "Player";
        // EquipmentManager's OnEnable names its save file from GetComponent<Player>().GetCharID(),
        // so the Player component and its data are added first.
        prefab.AddComponent<Player>().Set("characterData", hero);
        prefab.AddComponent<EquipmentManager>().Set("defaultEquipment", defaults);
        Image healthBar = AddImage(Child(prefab, "HealthBar", 0, 2, 0));
        PlayerStats stats = prefab.AddComponent<PlayerStats>();
        stats.maxHealth = NewStat(100);
        stats.power = NewStat(10);
        stats.armor = NewStat(2);
        stats.movementSpeedModifier = NewStat(0);
        stats.attackSpeedModifier = NewStat(0);
        stats.lifeLeech = NewStat(0);
        stats.healthImage = healthBar;
        // Every hero starts at 100 health, 10 power and 2 armor. The per-level values add 10
        // health and 2 power for each level.
        stats.Set("healthPerLevel", 10).Set("powerPerLevel", 2);
        prefab.AddComponent<ShootWithParticles>();
        prefab.AddComponent<SetMovementSpeed>();
        prefab.AddComponent<NavMeshAgent>();
        prefab.AddComponent<Rigidbody>();
        BoxCollider box = prefab.AddComponent<BoxCollider>();
        // A box 2 high centred at height 1 spans the hero from its feet at 0 up to 2.
        box.center = new Vector3(0, 1, 0);
        box.size = new Vector3(1, 2, 1);
        prefab.AddComponent<Animator>();
        prefab.AddComponent<OnPlayerTouch>();
        Child(prefab, "MoveLine").AddComponent<LineRenderer>().enabled = false;
        Child(prefab, "ShotParticles", 0, 1, 0).AddComponent<ParticleSystem>();
        return prefab;
    }

    /// <summary>
    /// A button for each ability and each of its upgrades, named after them.
    /// </summary>
    private GameObject MakeAbilityPanel(string heroName, PlayerAbility[] abilities)
    {
        GameObject panel = EngineHost.NewPrefab(heroName + "AbilityPanel");
        foreach (PlayerAbility ability in abilities)
        {
            // Ability and upgrade buttons sit side by side under the panel. The ability's button
            // leaves upgrade unset, which is how AbilityUpgradeSetter tells it to show the ability
            // itself.
            GameObject abilityButton = Child(panel, ability.name);
            AddImage(abilityButton);
            abilityButton.AddComponent<Button>();
            abilityButton.AddComponent<AbilityUpgradeSetter>().Set("ability", ability);
            foreach (PlayerAblityUpgrade upgrade in ability.upgrades)
            {
                GameObject upgradeButton = Child(panel, upgrade.name);
                AddImage(upgradeButton);
                upgradeButton.AddComponent<Button>();
                upgradeButton.AddComponent<AbilityUpgradeSetter>().Set("ability", ability).Set("upgrade", upgrade);
                // Only upgrade buttons get a Text child, which UpdatePicture fills with the level
                // as "current/max", such as "0/3".
                AddText(upgradeButton, upgrade.name + "Level");
            }
        }
        return panel;
    }
}
