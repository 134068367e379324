using UnityEngine;

/// <summary>
/// Scene access to the item list, for scripts that load item ids.
/// </summary>
public class AllItemsData : MonoBehaviour
{
    public static AllItemsData instance;

    public AllItems allItems;

    private void Awake()
    {
        instance = this;
    }
}
