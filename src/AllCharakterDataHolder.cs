using UnityEngine;

/// <summary>
/// Every hero and the two selected ones; kept across scene loads so the battle gets the selection.
/// </summary>
public class AllCharakterDataHolder : MonoBehaviour
{
    public static AllCharakterDataHolder instance;

    public delegate void OnHeroChanged(CharakterData[] charakters);
    public event OnHeroChanged onHeroChanged;

    [SerializeField]
    private CharakterData[] allChars;
    [SerializeField]
    private CharakterData[] selectedChars = new CharakterData[2];

    /// <summary>
    /// A second holder, made when the menu loads again, gives way to the first; the first drops the
    /// listeners of the unloaded scene, since the new scene subscribes in Start.
    /// </summary>
    private void Awake()
    {
        if (instance != null && instance != this)
        {
            instance.onHeroChanged = null;
            Destroy(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public CharakterData[] GetAllChars()
    {
        return allChars;
    }

    public CharakterData[] GetSelectedChars()
    {
        return selectedChars;
    }

    public void SetSelectedChar(CharakterData[] charakters)
    {
        selectedChars = charakters;
        if (onHeroChanged != null)
        {
            onHeroChanged(selectedChars);
        }
    }
}
