/*
 * Abstract asset base for ability upgrades. It holds display data and the current and maximum
 * level, and saves upgradeLevel as a 4-byte integer in one file per asset. OnEnable builds the
 * path and loads the level, OnDisable saves it, and ResetUpgrade sets the level to 0 and saves at
 * once. Subclasses attach themselves to an ability and caster and supply up to three stat lines.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public abstract class PlayerAblityUpgrade : ScriptableObject
{
    [Header("Upgrade Stats")]
    public string aName = "New Upgrade";
    public Sprite aSprite;
    /// <summary>
    /// PlayerAbilityUpgradeStat compares upgradeLevel with this to stop showing a next value.
    /// </summary>
    public int maxUpgradeLevel;
    public int upgradeLevel;

    [HideInInspector]
    public string startHighlighter = "<b><color=#FFB024>";
    [HideInInspector]
    public string endHighlighter = "</color></b>";

    [Header("Upgrade Descriptions")]
    public string description;

    private string dataPath;
    /// <summary>
    /// The separator is joined straight onto persistentDataPath.
    /// </summary>
    private string upgradeDataPath = "/Upgrade";

    public abstract void Initialize(PlayerAbility ability, PlayerAbilityCaster caster);

    private void OnEnable()
    {
        // The path is the asset's name plus aName, so any change to either one loads a different
        // file and the saved level is lost.
        dataPath = Application.persistentDataPath + upgradeDataPath + name + aName;
        Load();
    }
    private void OnDisable()
    {
        Save();
    }
    public void ResetUpgrade()
    {
        upgradeLevel = 0;
        // Writes at once, so the zeroed level survives even if OnDisable never runs.
        Save();
    }
    public abstract string GetMainStat();

    public abstract string GetSecondStat();

    public abstract string GetThirdStat();

    public void Save()
    {
        // File.Create overwrites any existing file.
        FileStream saveFile = File.Create(dataPath);
        BinaryWriter writer = new BinaryWriter(saveFile);

        writer.Write(upgradeLevel);
        writer.Close();
    }

    public void Load()
    {

        if (File.Exists(dataPath))
        {
            FileStream saveFile = File.Open(dataPath, FileMode.Open);
            BinaryReader reader = new BinaryReader(saveFile);

            // A file that is not exactly 4 bytes is ignored, leaving the level the asset already
            // had.
            if (saveFile.Length == sizeof(int))
            {
                upgradeLevel = reader.ReadInt32();
            }
            reader.Close();
        }
    }
}
