/*
 * Portrait for one of the selected hero slots. HeroSelectManager sets or clears its hero. A click
 * opens the shared HeroDescription for the stored hero and does nothing when the slot is empty.
 * The Button is added in Awake, so the object needs only an Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectedHero : MonoBehaviour
{
    Image heroImage;
    CharakterData currentChar;
    Button button;
    HeroDescription heroDescription;

    private void Awake()
    {
        heroImage = GetComponent<Image>();
        heroDescription = FindObjectOfType<HeroDescription>();

        button = gameObject.AddComponent<Button>();
        button.onClick.AddListener(ShowHero);


    }
    public void SetCurrentChar(CharakterData charakter)
    {
        currentChar = charakter;
        heroImage.sprite = currentChar.heroImage;
        heroImage.enabled = true;
    }

    public void ClearSlot()
    {
        currentChar = null;
        heroImage.sprite = null;
        heroImage.enabled = false;
    }

    void ShowHero()
    {
        if(currentChar != null)
        {
            heroDescription.ShowDescritpion(currentChar);
        }
    }
}
