/*
 * Shows the menu's introduction panel until the player closes it. The choice is kept in a one-byte
 * file under the persistent data path, so later starts leave the panel hidden, and ResetAll clears
 * the flag and shows the panel again.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// The menu's introduction panel: shown at start until it has been closed once.
/// </summary>
public class MenuIntroduction : MonoBehaviour
{
    [SerializeField]
    private GameObject introductionPanel;

    private bool introductionClosed;

    private string dataPath;
    private const string introductionDataPath = "/MenuIntroduction";

    private void Start()
    {
        // The path must be set before Load, which reads it.
        dataPath = Application.persistentDataPath + introductionDataPath;
        Load();
        introductionPanel.SetActive(!introductionClosed);
    }

    public void CloseIntroduction()
    {
        introductionClosed = true;
        Save();
        introductionPanel.SetActive(false);
    }

    public void ResetAll()
    {
        introductionClosed = false;
        Save();
        introductionPanel.SetActive(true);
    }

    private void Save()
    {
        FileStream saveFile = File.Create(dataPath);
        BinaryWriter writer = new BinaryWriter(saveFile);

        writer.Write(introductionClosed);
        writer.Close();
    }

    private void Load()
    {
        if (File.Exists(dataPath))
        {
            FileStream saveFile = File.Open(dataPath, FileMode.Open);
            BinaryReader reader = new BinaryReader(saveFile);

            // A missing file, or one of any other length, leaves introductionClosed false, so the
            // panel is shown.
            if (saveFile.Length == sizeof(bool))
            {
                introductionClosed = reader.ReadBoolean();
            }
            reader.Close();
        }
    }
}
