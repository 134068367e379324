/*
 * Spawns the selected heroes' prefabs at fixed spawn points in the menu and switches them on and
 * off. Start instantiates the prefab of each non-null selected hero under the spawn point with the
 * same index. It also subscribes to the holder's onHeroChanged, so a new selection destroys the
 * current instances and spawns the new ones. EneableChar hides every instance and then shows only
 * the first one whose Player reports the given CharakterID.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class PlayerSpawnerUI : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake; if several spawners exist, the last one to wake is the one stored here.
    /// </summary>
    public static PlayerSpawnerUI instance;
    public Transform[] heroSpawns;

    private const string playerTag = "Player";

    /// <summary>
    /// Index i holds the instance spawned under heroSpawns[i] for selected hero i, or null for an
    /// empty slot. heroSpawns therefore needs at least as many entries as the selection.
    /// </summary>
    GameObject[] currentAktiveChars = new GameObject[2];
    CharakterData[] currentCharakterData = new CharakterData[2];

    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        currentCharakterData = AllCharakterDataHolder.instance.GetSelectedChars();

        for(int i = 0; i < currentCharakterData.Length; i++)
        {
            if (currentCharakterData[i] != null)
            {
                currentAktiveChars[i] = Instantiate(currentCharakterData[i].CharakterPrefab, heroSpawns[i]);
            }
        }
        AllCharakterDataHolder.instance.onHeroChanged += SetSelectedChar;
    }

    public void SetSelectedChar(CharakterData[] chardata)
    {
        for (int i = 0; i < currentAktiveChars.Length; i++)
        {
            Destroy(currentAktiveChars[i]);
        }
        currentCharakterData = chardata;
        for (int i = 0; i < currentCharakterData.Length; i++)
        {
            if (currentCharakterData[i] != null)
            {

                currentAktiveChars[i] = Instantiate(currentCharakterData[i].CharakterPrefab, heroSpawns[i]);
            }
        }

        
    }

    public void DisableAllChars()
    {
        foreach (GameObject go in currentAktiveChars)
        {
            if(go != null)
            {
                go.SetActive(false);
            }
        }
    }

    public void EneableChar(CharakterID charID)
    {
        DisableAllChars();
        foreach(GameObject go in currentAktiveChars)
        {
            // The break stops at the first match, so only one instance is shown even if two share
            // an ID.
            if(go != null && go.GetComponent<Player>().GetCharID() == charID)
            {
                go.SetActive(true);
                break;
            }
        }
    }

    public void EneableAllChars()
    {
        foreach (GameObject go in currentAktiveChars)
        {
            if(go != null)
            {
                go.SetActive(true);
            }
            
        }
    }

    public GameObject GetAktiveChar(int index)
    {
        return currentAktiveChars[index];
    }

    IEnumerator FindPlayers()
    {
        yield return new WaitForSeconds(.5f);
        currentAktiveChars = GameObject.FindGameObjectsWithTag(playerTag);
    }
}
