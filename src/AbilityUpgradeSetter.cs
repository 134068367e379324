using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One button of a hero's ability panel, showing the ability itself or one of its upgrades; a click
/// shows it in AbilityDescription.
/// </summary>
public class AbilityUpgradeSetter : MonoBehaviour
{
    [SerializeField]
    private PlayerAbility ability;

    /// <summary>
    /// Left empty on the button that shows the ability itself.
    /// </summary>
    [SerializeField]
    private PlayerAblityUpgrade upgrade;

    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(ShowInDescription);
        UpdatePicture();
    }

    public PlayerAblityUpgrade GetUpgrade()
    {
        return upgrade;
    }

    public void UpdatePicture()
    {
        Text levelText = GetComponentInChildren<Text>();

        if (upgrade == null)
        {
            GetComponent<Image>().sprite = ability.aSprite;
            return;
        }

        GetComponent<Image>().sprite = upgrade.aSprite;
        if (levelText != null)
        {
            levelText.text = upgrade.upgradeLevel + "/" + upgrade.maxUpgradeLevel;
        }
    }

    /// <summary>
    /// The ability is unlocked once the active hero reaches its level; its upgrades unlock with it.
    /// </summary>
    private void ShowInDescription()
    {
        AbilityDescription abilityDescription = FindObjectOfType<AbilityDescription>();
        bool abilityUnlocked = FindObjectOfType<Player>().GetPlayerLevel() >= ability.levelToUnlockAbility;

        if (upgrade == null)
        {
            abilityDescription.ShowAbility(ability, abilityUnlocked);
        }
        else
        {
            abilityDescription.ShowUpgrade(upgrade, abilityUnlocked, abilityUnlocked);
        }
    }
}
