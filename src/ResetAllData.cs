/*
 * Resets saved progress to a fresh start when ResetEveryThing is called. It resets hero upgrades,
 * equipment and player state first, then gold and items, then each level's won state, and finally
 * the menu introduction. Start caches all heroes from AllCharakterDataHolder, and
 * ResetPlayerSpecificData walks through that list. Level data is reached through the
 * LevelButtonSetter components under levelButtons, so only levels that have a button there are
 * reset.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResetAllData : MonoBehaviour
{

    [SerializeField]
    GameObject levelButtons;
   
    CharakterData[] chars;
    void Start()
    {
        chars = AllCharakterDataHolder.instance.GetAllChars();
    }

    public void ResetEveryThing()
    {
        ResetPlayerSpecificData();
        ResetInventoryData();
        ResetLevelsWon();
        ResetMenuIntroDuction();
    }

    void ResetMenuIntroDuction()
    {
        MenuIntroduction menu = FindObjectOfType<MenuIntroduction>();
        menu.ResetAll();
    }
    void ResetLevelsWon()
    {
        LevelButtonSetter[] allLevelSetters =  levelButtons.GetComponentsInChildren<LevelButtonSetter>();
        for(int i = 0; i < allLevelSetters.Length; i++)
        {
            allLevelSetters[i].levelData.Reset();
        }
    }

    void ResetPlayerSpecificData()
    {
        // The menu's spawned heroes are hidden before the temporary copies below are created and
        // reset.
        PlayerSpawnerUI.instance.DisableAllChars();
        for(int i = 0; i< chars.Length; i++)
        {
            // A temporary instance of each hero prefab is created to reach its Player and
            // EquipmentManager, and is destroyed once they are reset.
            GameObject go = Instantiate(chars[i].CharakterPrefab);
            if(go != null)
            {
                Player p = go.GetComponent<Player>();
                CharakterData heroData = p.GetCharakterData();
                PlayerAbility[] allAbilitys = heroData.characterAbilities;
                for(int j = 0; j< allAbilitys.Length; j++)
                {
                    List<PlayerAblityUpgrade> allUpgrades = allAbilitys[j].upgrades;
                    for(int k = 0; k< allUpgrades.Count; k++)
                    {
                        // Every upgrade of every ability is set to level 0 and saved, using the
                        // CharakterData read from the spawned copy's Player.
                        allUpgrades[k].upgradeLevel = 0;
                        allUpgrades[k].Save();
                    }
                }
                EquipmentManager equip = go.GetComponent<EquipmentManager>();
                equip.ResetHeroEquipment();
                // Turning the component off and on again runs the EquipmentManager's OnDisable and
                // OnEnable handlers, if it defines them, after its equipment has been reset.
                equip.enabled = false;
                equip.enabled = true;
                p.ResetEverthing();
                Destroy(go);

            }
        }
    }

    void ResetInventoryData()
    {
        Inventory.instance.ResetGold();
        Inventory.instance.RemoveAllItems();
    }
}
