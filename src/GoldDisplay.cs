/*
 * Shows the inventory's gold. Start writes the current amount, then subscribes so each gold change
 * rewrites the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldDisplay : MonoBehaviour
{
    [SerializeField]
    private Text goldText;

    private int gold;

    private void Start()
    {
        UpdateGoldDisplay(Inventory.instance.GetGOLD());
        Inventory.instance.onGoldChange += UpdateGoldDisplay;
    }

    private void UpdateGoldDisplay(int goldAmount)
    {
        gold = goldAmount;
        goldText.text = gold.ToString();
    }
}
