/*
 * Tracks one hero's experience, stored as a single integer in a per-character file, and derives
 * the level and unspent skill points from it. Awake loads the experience, computes the level, then
 * subtracts every saved ability upgrade level from the skill points. OnDisable writes the
 * experience back. The level is recomputed only in Awake and ResetEverthing, and the event tells
 * listeners when the unspent count changes.
 */
using System.IO;
using UnityEngine;

public class Player : MonoBehaviour {

    public delegate void OnSkillPointsChange();
    public event OnSkillPointsChange onSkillPointsChange;

    [SerializeField]
    private CharakterData characterData;
    private const int PLAYERMAXLEVEL = 25;
    private const string playerDataPath = "/PlayerData";
    private string dataPath;
    private int playerExp;
    private int playerLevel;
    private int allSkillPoints;
    private int leftSkillPoints;
    private float leftExp;
    private float neededExp;

    private void Awake() {
        // The charID is appended to the file name so each hero keeps a separate save.
        dataPath = Application.persistentDataPath + playerDataPath + characterData.charID.ToString();
        Load();
        CalculateLevelAndSkillpoints();
        CalculateLeftSkillPoints();
    }

    private void OnDisable() {
        Save();
    }

    public void ResetEverthing() {
        playerExp = 0;
        CalculateLevelAndSkillpoints();
        // With experience at zero the level, and so the points, are 0; unlike Awake, saved upgrade
        // levels are not subtracted here.
        leftSkillPoints = allSkillPoints;
        Save();
        if(onSkillPointsChange != null) {
            onSkillPointsChange();
        }
    }

    public int GetMaxLevel() {
        return PLAYERMAXLEVEL;
    }
    
    public CharakterData GetCharakterData() {
        return characterData;
    }

    public void AddPlayerExp(int amount) {
        // Level, skill points and leftExp are not recalculated here; they change on the next
        // Awake.
        playerExp += amount;
    }

    public int GetLeftSkillPoints() {
        return leftSkillPoints;
    }

    public void ReduceLeftSkillPointsByOne() {
        leftSkillPoints -= 1;
        if (onSkillPointsChange != null) {
            onSkillPointsChange();
        }
    }

    public void AddleftSkillPoints(int amount) {
        leftSkillPoints += amount;
        if (onSkillPointsChange != null) {
            onSkillPointsChange();
        }
    }

    public CharakterID GetCharID() {
        return characterData.charID;
    }

    public int GetPlayerLevel() {
        return playerLevel;
    }

    public float GetNeededExpInPercent() {
        return leftExp / neededExp;
    }

    public float GetLeftExp() {
        return leftExp;
    }

    private void CalculateLevelAndSkillpoints() {
        leftExp = playerExp;

        // Walks levels 1 to 26, subtracting each level's cost from the remaining experience; level
        // 26 is checked only so that passing it caps the level at 25.
        for (int i = 1; i <= PLAYERMAXLEVEL + 1; i++) {
            // Polynomial cost of reaching level i, truncated: i = 1 costs 25 and i = 2 costs 50.
            // With 30 experience, level 1 is passed leaving 5 and level 2 is not, so the level is
            // 1, leftExp 5 and neededExp 50, giving 0.1 from GetNeededExpInPercent.
            neededExp = (int)(0.0005f * Mathf.Pow(i, 5) - (0.0441f * Mathf.Pow(i, 4)) + (1.1362f * Mathf.Pow(i, 3)) - (7.6621f * Mathf.Pow(i, 2)) + (40.423f * i) - 8.1513f);

            // The comparison is strict, so exactly 25 experience stays at level 0.
            if (leftExp > neededExp) {
                leftExp -= neededExp;

                if (i == PLAYERMAXLEVEL + 1) {
                    playerLevel = PLAYERMAXLEVEL;
                    break;
                }

            }
            else {
                playerLevel = i - 1;
                break;
            }
        }

        allSkillPoints = playerLevel;
    }

    private void CalculateLeftSkillPoints() {
        leftSkillPoints = allSkillPoints;

        for (int i = 0; i < characterData.characterAbilities.Length; i++) {

            for (int j = 0; j < characterData.characterAbilities[i].upgrades.Count; j++) {
                // Each upgrade's saved level is loaded first, so points spent in earlier sessions
                // are counted.
                characterData.characterAbilities[i].upgrades[j].Load();
                int level = characterData.characterAbilities[i].upgrades[j].upgradeLevel;
                leftSkillPoints -= level;               
            }
        }
    }

    private void Save() {
        FileStream fileStream = File.Create(dataPath);
        BinaryWriter writer = new BinaryWriter(fileStream);

        writer.Write(playerExp);
        writer.Flush();
        fileStream.Close();
    }

    private void Load() {
        if (File.Exists(dataPath)) {
            FileStream fileStram = File.Open(dataPath, FileMode.Open);
            BinaryReader reader = new BinaryReader(fileStram);

            playerExp = reader.ReadInt32();
            fileStram.Close();
        }
    }
}
