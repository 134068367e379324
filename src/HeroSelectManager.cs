/*
 * Keeps the two selected hero slots and the pool of unselected heroes in step with
 * AllCharakterDataHolder. Start loads the selected heroes from the holder, builds the pool from
 * all heroes minus the selected ones, and redraws the SelectedHero and AvailableHeroes children.
 * SelectChar, called when an AvailableHeroes portrait is dropped on a slot, returns that slot's
 * previous hero to the pool, stores the new one, sends a copy of the selection to the holder and
 * redraws both rows. The order in Start matters: the pool filter reads selectedCharakterData, so
 * the selected slots have to be loaded first.
 */
using System.Collections.Generic;
using UnityEngine;


public class HeroSelectManager : MonoBehaviour
{

    SelectedHero[] selectedHero;
    AvailableHeroes[] availableHeroes;


    /// <summary>
    /// SetupSelectedChars replaces this with the holder's array. The index given to SelectChar is a
    /// drop zone's sibling index and has to fall inside this array.
    /// </summary>
    CharakterData[] selectedCharakterData = new CharakterData[2];
    List<CharakterData> availableCharakterData = new List<CharakterData>();
    
    
    void Start()
    {   
        SetupSelectedChars();
        SetupAvialAbleChars();
    }

    public void SelectChar(int index, CharakterData charakterData)
    {
        if(selectedCharakterData[index] != null)
        {
            // Example: slot 0 holds A and B is dropped on it. A goes back into the pool and B is
            // removed from it. The returned hero is appended, so it appears at the end of the
            // available row.
            availableCharakterData.Add(selectedCharakterData[index]);
        }
        selectedCharakterData[index] = charakterData;
        availableCharakterData.Remove(charakterData);
        UpdateAllCharakterDataHolder();
        UpdateSelecteCharImages();
        UpdateAvialableCharImages();
    }

    void UpdateAllCharakterDataHolder()
    {

        // A new two-element array is sent each time, so the holder never receives the manager's
        // own array. Entries beyond the selection's length stay null.
        CharakterData[] updateAllCharDataHolder = new CharakterData[2];
        for(int i = 0; i<updateAllCharDataHolder.Length; i++)
        {
            if(i < selectedCharakterData.Length)
            {
                updateAllCharDataHolder[i] = selectedCharakterData[i];
            }
            else
            {
                updateAllCharDataHolder[i] = null;
            }
        }

        AllCharakterDataHolder.instance.SetSelectedChar(updateAllCharDataHolder);
    }

    void UpdateAvialableCharImages()
    {
        
        for (int i = 0; i < availableHeroes.Length; i++)
        {
            // Slots past the end of the pool are cleared, so a smaller pool leaves empty portraits
            // at the end of the row.
            if( i< availableCharakterData.Count)
            {
                availableHeroes[i].AddChar(availableCharakterData[i]);
            }
            else
            {
                availableHeroes[i].ClearSlot();
            }
        }
    }

    void UpdateSelecteCharImages()
    {
        
        for (int i = 0; i < selectedHero.Length; i++)
        {
            if (selectedCharakterData[i] != null)
            {
                selectedHero[i].SetCurrentChar(selectedCharakterData[i]);
            }
            else
            {
                selectedHero[i].ClearSlot();
            }
        }
    }

    void SetupSelectedChars()
    {
        selectedCharakterData = AllCharakterDataHolder.instance.GetSelectedChars();
        selectedHero = GetComponentsInChildren<SelectedHero>();
        UpdateSelecteCharImages();
    }
    void SetupAvialAbleChars()
    {
        CharakterData[] allHeros = AllCharakterDataHolder.instance.GetAllChars();
        for (int i = 0; i < allHeros.Length; i++)
        {
            availableCharakterData.Add(allHeros[i]);
        }
        availableHeroes = GetComponentsInChildren<AvailableHeroes>();

        for (int i = 0; i < selectedCharakterData.Length; i++)
        {
            if (availableCharakterData.Contains(selectedCharakterData[i]))
            {
                availableCharakterData.Remove(selectedCharakterData[i]);
            }
        }
        UpdateAvialableCharImages();
    }
}
