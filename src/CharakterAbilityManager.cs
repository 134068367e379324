/*
 * Drives one hero slot in the ability screen. It shows the hero's portrait and remaining skill
 * points, and on click enables that hero and opens its ability panel. The slot number is its
 * sibling index, which also picks the active character from PlayerSpawnerUI. SetCharacter
 * deselects the slot and destroys any open panel, and SetAbilitys then rebuilds the panel and
 * toggles the tint. Start must run before SetCharacter, since it fills myImages and charakterSlot.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Player;

public class CharakterAbilityManager : MonoBehaviour
{
    [SerializeField]
    private Text abilityPointsText;

    [SerializeField]
    private Ability lockedAbility;

    [SerializeField]
    private Color imageColorToChangeTo;

    /// <summary>
    /// Sibling index under the parent, used as the PlayerSpawnerUI slot number.
    /// </summary>
    private int charakterSlot;

    private CharakterData currentChar;

    /// <summary>
    /// The instantiated ability panel. Null means none is open, so SetAbilitys creates one.
    /// </summary>
    private GameObject abilitytree;

    private Image[] myImages;

    private bool isSelected;

    private UpgradeButton[] allUpgradeButtons;
    private ResetButton[] allResetButtons;

    private void Start()
    {
        charakterSlot = transform.GetSiblingIndex();
        myImages = GetComponentsInChildren<Image>();
    }

    public void SetCharacter(CharakterData charakter)
    {
        // A new hero deselects the slot, so the next click builds that hero's panel.
        IsNotSelected();
        currentChar = charakter;
        // The first Image found among the children gets the portrait, and that may be this
        // object's own Image.
        myImages[0].sprite = currentChar.heroImage;
        UpdateAbilityPointsText();
    }

    private void UpdateAbilityPointsText()
    {
        // Subscribes each time a character is set, removing the handler first so the same player
        // never holds it twice.
        Player player = PlayerSpawnerUI.instance.GetAktiveChar(charakterSlot).GetComponent<Player>();

        UpdateSkillPointsText();
        player.onSkillPointsChange -= UpdateSkillPointsText;
        player.onSkillPointsChange += UpdateSkillPointsText;
    }

    private void UpdateSkillPointsText()
    {
        Player player = PlayerSpawnerUI.instance.GetAktiveChar(charakterSlot).GetComponent<Player>();
        abilityPointsText.text = player.GetLeftSkillPoints().ToString();
    }

    public void SetAbilitys()
    {
        PlayerSpawnerUI.instance.EneableChar(currentChar.charID);

        // Reuses an open panel, so repeated clicks don't create a second one.
        if (abilitytree == null)
        {
            // The panel is parented under the AbilityManager found above this slot.
            abilitytree = Instantiate(currentChar.abilityPanel, GetComponentInParent<AbilityManager>().transform);
        }

        // Only the unselected state toggles, so clicking a selected slot keeps its tint.
        if (!isSelected)
        {
            ChangeColor();
        }
    }

    public void IsNotSelected()
    {
        isSelected = false;

        if (abilitytree != null)
        {
            Destroy(abilitytree);
        }

        for (int i = 0; i < myImages.Length; i++)
        {
            myImages[i].color = Color.white;
        }
    }

    public void ChangeColor()
    {
        // Toggles, so callers that want selection check isSelected first, as SetAbilitys does.
        isSelected = !isSelected;

        if (isSelected)
        {
            for (int i = 0; i < myImages.Length; i++)
            {
                myImages[i].color = imageColorToChangeTo;
            }
        }
        else
        {
            for (int i = 0; i < myImages.Length; i++)
            {
                myImages[i].color = Color.white;
            }
        }
    }
}
