/*
 * Fills a detail panel for a selected ability or ability upgrade: its icon, description, up to
 * three stat lines, an upgrade level and an upgrade button. ShowAbility and ShowUpgrade are the
 * entry points. ShowUpgrade stores the upgrade and its lock flags in fields, so the upgrade button
 * handler can later spend a player's skill point on it, refresh every AbilityUpgradeSetter
 * picture, rewrite the text and save. ClearDescritption returns the panel to its empty prompt.
 */
using UnityEngine;
using UnityEngine.UI;

public class AbilityDescription : MonoBehaviour
{
    [SerializeField]
    private Image image;
    [SerializeField]
    private Text levelText;
    [SerializeField]
    private Text descriptionText;
    [SerializeField]
    private Text mainStatText;
    [SerializeField]
    private Text secondStatText;
    [SerializeField]
    private Text thirdStatText;

    [Header("Locked image")]
    [SerializeField]
    private Sprite lockedImage;

    [Header("Upgrade")]
    [SerializeField]
    private Button upgradeButton;

    /// <summary>
    /// Filled by a scene search on each successful upgrade, not at start.
    /// </summary>
    private AbilityUpgradeSetter[] upgradeSetter;

    private Ability currentAbility;
    private PlayerAblityUpgrade upgrade;

    /// <summary>
    /// Lock flags from the last ShowUpgrade call, which SetUpgradeButton and UpdateDescription read
    /// instead of taking parameters.
    /// </summary>
    private bool upgradeUnlocked;
    private bool abilityUnlocked;

    public void Start()
    {
        ClearDescritption();
        upgradeButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Upgrade button and level text are hidden because a plain ability has neither. The
    /// abilityUnlocked parameter shadows the field, so this call leaves the stored flag unchanged.
    /// </summary>
    public void ShowAbility(PlayerAbility ability, bool abilityUnlocked)
    {
        upgradeButton.gameObject.SetActive(false);
        levelText.gameObject.SetActive(false);
        image.sprite = ability.aSprite;

        descriptionText.text = ability.description;
        descriptionText.gameObject.SetActive(true);
        image.gameObject.SetActive(true);

        // A null stat hides its text line. Each getter is called twice, once to test and once to
        // assign.
        if (ability.GetMainStat() != null)
        {
            mainStatText.text = ability.GetMainStat();
            mainStatText.gameObject.SetActive(true);
        }
        else
        {
            mainStatText.gameObject.SetActive(false);
        }

        if (ability.GetSecondStat() != null)
        {
            secondStatText.text = ability.GetSecondStat();
            secondStatText.gameObject.SetActive(true);
        }
        else
        {
            secondStatText.gameObject.SetActive(false);
        }

        if (ability.GetThirdStat() != null)
        {
            thirdStatText.text = ability.GetThirdStat();
            thirdStatText.gameObject.SetActive(true);
        }
        else
        {
            thirdStatText.gameObject.SetActive(false);
        }

        // A locked ability overrides the stat text set above: the first line says locked, the
        // second shows the unlock level and the third is hidden.
        if (!abilityUnlocked)
        {
            mainStatText.text = "Ability is locked";
            mainStatText.gameObject.SetActive(true);
            secondStatText.text = "Needed hero level: " + ability.levelToUnlockAbility;
            secondStatText.gameObject.SetActive(true);
            thirdStatText.gameObject.SetActive(false);
        }
    }

    public void ShowUpgrade(PlayerAblityUpgrade upgrade, bool upgradeUnlocked, bool abilityUnlocked)
    {
        this.upgradeUnlocked = upgradeUnlocked;
        this.upgrade = upgrade;
        this.abilityUnlocked = abilityUnlocked;
        // Runs after the fields are stored, since SetUpgradeButton reads upgrade and
        // upgradeUnlocked from them.
        SetUpgradeButton();

        image.sprite = upgrade.aSprite;
        image.gameObject.SetActive(true);

        descriptionText.text = upgrade.description;
        descriptionText.gameObject.SetActive(true);

        UpdateDescription(upgrade);
    }

    private void UpdateDescription(PlayerAblityUpgrade upgrade)
    {
        // Current level over maximum, for example 2/5.
        levelText.text = upgrade.upgradeLevel + "/" + upgrade.maxUpgradeLevel;
        levelText.gameObject.SetActive(true);

        if (upgrade.GetMainStat() != null)
        {
            mainStatText.text = upgrade.GetMainStat();
            mainStatText.gameObject.SetActive(true);
        }
        else
        {
            mainStatText.gameObject.SetActive(false);
        }

        if (upgrade.GetSecondStat() != null)
        {
            secondStatText.text = upgrade.GetSecondStat();
            secondStatText.gameObject.SetActive(true);
        }
        else
        {
            secondStatText.gameObject.SetActive(false);
        }

        if (upgrade.GetThirdStat() != null)
        {
            thirdStatText.text = upgrade.GetThirdStat();
            thirdStatText.gameObject.SetActive(true);
        }
        else
        {
            thirdStatText.gameObject.SetActive(false);
        }

        // Uses the stored ability-lock flag, not upgradeUnlocked. An upgrade on a locked ability
        // shows only the lock message, while an upgrade on an unlocked ability keeps its stat
        // lines even if the upgrade itself is locked.
        if (!abilityUnlocked)
        {
            mainStatText.text = "Upgrade is locked";
            mainStatText.gameObject.SetActive(true);
            secondStatText.gameObject.SetActive(false);
            thirdStatText.gameObject.SetActive(false);
        }
    }

    private void SetUpgradeButton()
    {
        bool maxUpgrade = false;

        // The button shows only when the upgrade is unlocked and its level differs from the
        // maximum, so at level 5 of 5 it hides.
        if (upgrade.maxUpgradeLevel == upgrade.upgradeLevel)
        {
            maxUpgrade = true;
        }

        if (!upgradeUnlocked || maxUpgrade)
        {
            upgradeButton.gameObject.SetActive(false);
        }
        else
        {
            upgradeButton.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Acts on the first Player found in the scene and on the upgrade from the latest ShowUpgrade.
    /// With no points left, only the button state is refreshed.
    /// </summary>
    public void TryToAddOneToUpgrade()
    {
        Player player = FindObjectOfType<Player>();
        int skillpoints = player.GetLeftSkillPoints();

        if (skillpoints > 0)
        {
            // The level rises before the pictures, text and save, so all of them see the new
            // value.
            upgrade.upgradeLevel++;
            player.ReduceLeftSkillPointsByOne();
            upgradeSetter = FindObjectsOfType<AbilityUpgradeSetter>();

            for (int i = 0; i < upgradeSetter.Length; i++)
            {
                upgradeSetter[i].UpdatePicture();
            }

            UpdateDescription(upgrade);
            upgrade.Save();
        }
        // Runs on both paths, so spending the last point up to the maximum hides the button at
        // once.
        SetUpgradeButton();
    }


    public void ClearDescritption()
    {
        image.gameObject.SetActive(false);
        levelText.gameObject.SetActive(false);
        descriptionText.text = "Select an ability image";
        mainStatText.gameObject.SetActive(false);
        secondStatText.gameObject.SetActive(false);
        thirdStatText.gameObject.SetActive(false);
        upgradeButton.gameObject.SetActive(false);
    }
}
