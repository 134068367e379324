using System.IO;
using UnityEngine;

/// <summary>
/// One level of the map: its texts, enemy level and scene, and whether it is won, which is kept in
/// a save file named after the asset.
/// </summary>
[CreateAssetMenu(menuName = "Level")]
public class LevelData : ScriptableObject
{
    [SerializeField]
    private string levelNumber;
    [SerializeField]
    private string levelDescription;
    [SerializeField]
    private int enemyLevel;
    [SerializeField]
    private int levelToLoad;

    private bool levelWon;

    public event System.Action OnReset;

    private string dataPath;
    private string levelDataPath = "/Level";

    private void OnEnable()
    {
        dataPath = Application.persistentDataPath + levelDataPath + name;
        Load();
    }

    public string GetLevelNumber()
    {
        return levelNumber;
    }

    public string GetLevelDescription()
    {
        return levelDescription;
    }

    public int GetEnemyLevel()
    {
        return enemyLevel;
    }

    public int GetLevelToLoad()
    {
        return levelToLoad;
    }

    public bool IsLevelWon()
    {
        return levelWon;
    }

    public void Reset()
    {
        levelWon = false;
        Save();
        if (OnReset != null)
        {
            OnReset();
        }
    }

    private void Save()
    {
        FileStream saveFile = File.Create(dataPath);
        BinaryWriter writer = new BinaryWriter(saveFile);

        writer.Write(levelWon);
        writer.Close();
    }

    /// <summary>
    /// Only a file of exactly one byte is read.
    /// </summary>
    private void Load()
    {
        if (File.Exists(dataPath))
        {
            FileStream saveFile = File.Open(dataPath, FileMode.Open);
            BinaryReader reader = new BinaryReader(saveFile);

            if (saveFile.Length == sizeof(bool))
            {
                levelWon = reader.ReadBoolean();
            }
            reader.Close();
        }
    }
}
