/*
 * Applies and saves the mixer volumes and the graphics quality level. Awake first forces quality
 * index 0, then loads the saved volumes and quality. A saved quality is applied to QualitySettings
 * and the dropdown right away. After a wait of 0.01 seconds, SetCorrectVolumes pushes both volumes
 * to the mixer and the sliders, then moves to the unpaused snapshot. The setters change values
 * live, but nothing is written until Save is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.Audio;
using UnityEngine.UI;

public class SetMixers : MonoBehaviour
{

    public Slider soundEffektsSlider;
    public Slider musicSlider;
    public AudioMixer masterMixer;
    public AudioMixerSnapshot unpaused;
    private float soundEffektsVol;
    /// <summary>
    /// Used as the music level when no valid save file exists. The sound effects level falls back
    /// to 0.
    /// </summary>
    private float musicVol = -10f;
    private string dataPath;
    private string musicDataPath = "/Music";

    [Header("Quality Settings")]
    public Dropdown qualityDropdown;
    private int currentQualityIndex;
    private const int normalQualityIndex = 0;
    private string qualityDataPath;
    private string qualityDataPathEnding = "/Quality";

    // Use this for initialization
    void Awake()
    {
        // Quality stays at index 0 unless LoadQuality finds a valid file.
        QualitySettings.SetQualityLevel(normalQualityIndex);
        if (qualityDropdown != null)
        {
            qualityDropdown.value = normalQualityIndex;
        }

        qualityDataPath = Application.persistentDataPath + qualityDataPathEnding;
        dataPath = Application.persistentDataPath + musicDataPath;

        Load();
        // Load only sets the fields. The mixer receives the volumes one short wait later.
        StartCoroutine(SetCorrectVolumes());
    }

    public void SetSfxLvl(float sfxLvl)
    {
        soundEffektsVol = sfxLvl;
        // The value goes unchanged to the mixer's exposed parameter "SoundEffectsVol".
        masterMixer.SetFloat("SoundEffectsVol", soundEffektsVol);
    }

    public void SetMuxicLvl(float musicLvl)
    {
        musicVol = musicLvl;
        masterMixer.SetFloat("MusicVol", musicVol);
    }

    public void SetQualitySettings(int qualityIndex)
    {
        QualitySettings.SetQualityLevel(qualityIndex);
        // The index is only stored here, and it is written by SaveQuality.
        currentQualityIndex = qualityIndex;
    }

    public void Save()
    {
        // The layout is two 4-byte floats, sound effects then music, 8 bytes in all. Load requires
        // exactly that length.
        FileStream saveFile = File.Create(dataPath);
        BinaryWriter writer = new BinaryWriter(saveFile);

        writer.Write(soundEffektsVol);
        writer.Write(musicVol);
        writer.Close();

        SaveQuality();
    }

    private void SaveQuality()
    {
        FileStream saveFile = File.Create(qualityDataPath);
        BinaryWriter writer = new BinaryWriter(saveFile);

        writer.Write(currentQualityIndex);
        writer.Close();
    }

    public void Load()
    {

        if (File.Exists(dataPath))
        {
            FileStream saveFile = File.Open(dataPath, FileMode.Open);
            BinaryReader reader = new BinaryReader(saveFile);

            if (saveFile.Length == 2 * sizeof(float))
            {
                soundEffektsVol = reader.ReadSingle();
                musicVol = reader.ReadSingle();
            }
            reader.Close();
        }

        LoadQuality();
    }

    private void LoadQuality()
    {

        if (File.Exists(qualityDataPath))
        {
            FileStream saveFile = File.Open(qualityDataPath, FileMode.Open);
            BinaryReader reader = new BinaryReader(saveFile);
            // The result is kept so the index can be applied after the reader is closed.
            bool validData = saveFile.Length == sizeof(int);
            if (validData)
            {
                currentQualityIndex = reader.ReadInt32();
            }
            reader.Close();

            if (validData)
            {
                SetQualitySettings(currentQualityIndex);
                if (qualityDropdown != null)
                {
                    qualityDropdown.value = currentQualityIndex;
                }
            }
        }
    }

    IEnumerator SetCorrectVolumes()
    {
        // This wait also counts scaled time, so it does not end while Time.timeScale is 0.
        yield return new WaitForSeconds(0.01f);
        masterMixer.SetFloat("SoundEffectsVol", soundEffektsVol);
        // Sliders are optional. A null slider is skipped, and the mixer is still set.
        if(soundEffektsSlider != null)
        {
            soundEffektsSlider.value = soundEffektsVol;
        }
        
        masterMixer.SetFloat("MusicVol", musicVol);
        if(musicSlider != null)
        {
            musicSlider.value = musicVol;
        }

        // Moves the mixer to the unpaused snapshot over 0.1 seconds.
        unpaused.TransitionTo(.1f);
    }


}
