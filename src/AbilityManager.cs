/*
 * Scene singleton, found lazily, that hands the selected heroes to its child ability slots. Start
 * gathers the child CharakterAbilityManager components and fills them from AllCharakterDataHolder.
 * It refills them whenever the holder's hero-change event fires, giving hero i to slot i in child
 * order.
 */
using UnityEngine;

public class AbilityManager : MonoBehaviour
{
    public static AbilityManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<AbilityManager>();
            }

            return _instance;
        }
    }

    private static AbilityManager _instance;

    private CharakterAbilityManager[] charakterSlots;

    private void Awake()
    {
        // Setting the instance in Awake means the getter's scene search is used only when it is
        // called before Awake.
        _instance = this;
    }

    private void Start()
    {
        charakterSlots = GetComponentsInChildren<CharakterAbilityManager>();

        SetCharakterSlots(AllCharakterDataHolder.instance.GetSelectedChars());
        AllCharakterDataHolder.instance.onHeroChanged += SetCharakterSlots;
    }

    private void SetCharakterSlots(CharakterData[] charakters)
    {
        for (int i = 0; i < charakters.Length; i++)
        {
            charakterSlots[i].SetCharacter(charakters[i]);
        }
    }
}
