using UnityEngine;

/// <summary>
/// Spawns the selected heroes in the battle scene and sets up their abilities; charIsSetup is
/// raised in Start, once every script has subscribed in its OnEnable.
/// </summary>
public class CharSetup : MonoBehaviour
{
    public event System.Action charIsSetup;

    [SerializeField]
    private Transform[] spawnPoints;

    private void Awake()
    {
        CharakterData[] selectedChars = AllCharakterDataHolder.instance.GetSelectedChars();

        for (int i = 0; i < selectedChars.Length; i++)
        {
            if (selectedChars[i] == null)
            {
                continue;
            }

            GameObject hero = Instantiate(selectedChars[i].CharakterPrefab, spawnPoints[i].position, spawnPoints[i].rotation);
            for (int j = 0; j < selectedChars[i].characterAbilities.Length; j++)
            {
                selectedChars[i].characterAbilities[j].Initialize(hero);
            }
        }
    }

    private void Start()
    {
        if (charIsSetup != null)
        {
            charIsSetup();
        }
    }
}
