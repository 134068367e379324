/*
 * Panel that shows a hero's image and description text. It starts hidden. ShowDescritpion fills it
 * from a CharakterData and shows it, and ClearDesription hides it again without clearing the
 * fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroDescription : MonoBehaviour
{
    [SerializeField]
    GameObject descriptionPanel;
    [Header("things to show")]
    [SerializeField]
    Image heroImage;
    [SerializeField]
    Text descritpionText;

    public void Start()
    {
        descriptionPanel.SetActive(false);
    }

    public void ShowDescritpion(CharakterData charakterData)
    {
        heroImage.sprite = charakterData.heroImage;
        descritpionText.text = charakterData.heroDescription;
        descriptionPanel.SetActive(true);
    }

    public void ClearDesription()
    {
        descriptionPanel.SetActive(false);
    }
}
