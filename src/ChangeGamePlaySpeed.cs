/*
 * Toggles Time.timeScale between baseSpeed and firstSpeedIncrease, tints every child Text to show
 * which one is active, and writes the value into currentSpeedText. A static instance is set in
 * Awake so other code can reach it. Start reads the last toggled speed from a small file.
 * SlowGameWhileCasting and ResetToCurrentSpeed change the time scale temporarily without touching
 * currentSpeed.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;

public class ChangeGamePlaySpeed : MonoBehaviour {

    public static ChangeGamePlaySpeed instance;

    [SerializeField] private float baseSpeed = 1f;
    [SerializeField] private float firstSpeedIncrease = 2f;
    private float currentSpeed;

    [SerializeField] private Color firstSpeedColor;
    [SerializeField] private Text currentSpeedText;
    private Text[] displays;

    private string dataPath;


    private void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start () {
        displays = GetComponentsInChildren<Text>();
        currentSpeed = baseSpeed;

        // The file name is baseSpeed's text. For example, baseSpeed 1 gives ".../1", so changing
        // baseSpeed reads a different file.
        dataPath = Application.persistentDataPath + "/" + baseSpeed.ToString();
        Load();

        // This is an exact float comparison. Any loaded value other than baseSpeed is shown in
        // firstSpeedColor.
        if(currentSpeed == baseSpeed)
        {
            for (int i = 0; i < displays.Length; i++)
            {
                displays[i].color = Color.white;
            }
        }
        else
        {
            for (int i = 0; i < displays.Length; i++)
            {
                displays[i].color = firstSpeedColor;
            }
        }

        
        Time.timeScale = currentSpeed;
        currentSpeedText.text = currentSpeed.ToString();
    }

    public void CycleGamePlaySpeed()
    {
        // Only an exact match with baseSpeed steps up. Any other value, loaded or set, falls back
        // to baseSpeed.
        if(currentSpeed == baseSpeed)
        {
            currentSpeed = firstSpeedIncrease;

            for (int i = 0; i < displays.Length; i++)
            {
                displays[i].color = firstSpeedColor;
            }

        }
        else
        {
            currentSpeed = baseSpeed;

            for (int i = 0; i < displays.Length; i++)
            {
                displays[i].color = Color.white;
            }

        }

        Time.timeScale = currentSpeed;
        currentSpeedText.text = currentSpeed.ToString();
        // Only this toggle saves. ChangeToBaseSpeed changes the speed without writing the file.
        Save();
    }

    public void SlowGameWhileCasting()
    {
        
            // currentSpeed is left alone, so ResetToCurrentSpeed can restore the player's chosen
            // speed afterwards.
            Time.timeScale = 0.3f;
        
        
    }

    public void ResetToCurrentSpeed()
    {
        
            Time.timeScale = currentSpeed;
        
        
    }

    public void ChangeToBaseSpeed()
    {
        currentSpeed = baseSpeed;

        for (int i = 0; i < displays.Length; i++)
        {
            displays[i].color = Color.white;
        }

        Time.timeScale = currentSpeed;
        currentSpeedText.text = currentSpeed.ToString();
    }

    private void OnDisable()
    {
        // Always restores 1, not baseSpeed.
        Time.timeScale = 1f;
    }

    private void Save()
    {
        FileStream saveFile = File.Create(dataPath);
        BinaryWriter writer = new BinaryWriter(saveFile);

        writer.Write(currentSpeed);
        writer.Close();
    }

    private void Load()
    {

        if (File.Exists(dataPath))
        {
            FileStream saveFile = File.Open(dataPath, FileMode.Open);
            BinaryReader reader = new BinaryReader(saveFile);

            // Only a file of exactly 4 bytes is read. Otherwise currentSpeed stays at baseSpeed.
            if (saveFile.Length == sizeof(float))
            {
                currentSpeed = reader.ReadSingle();
            }
            reader.Close();
        }
    }
}
