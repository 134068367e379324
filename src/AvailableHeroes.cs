/*
 * Shows one hero from the pool of unselected heroes as a portrait that can be clicked or dragged.
 * HeroSelectManager fills or empties the slot through AddChar and ClearSlot, and a click or the
 * start of a drag shows the hero in the shared HeroDescription panel. During a drag, an empty
 * placeholder keeps the portrait's place in the layout while the portrait moves freely, and ending
 * the drag puts it back at the placeholder's position. A drop zone calls AddToSelected, which
 * passes the stored hero on to HeroSelectManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class AvailableHeroes : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{

    Image heroImage;
    CharakterData currentChar;
    HeroSelectManager heroSelectManager;

    Transform parentToReturnTo = null;

    public Transform placeholderParent = null;

    GameObject placeholder = null;

    Button button;
    HeroDescription heroDescription;
    private void Awake()
    {
        heroImage = GetComponent<Image>();
        heroSelectManager = GetComponentInParent<HeroSelectManager>();
        heroDescription = FindObjectOfType<HeroDescription>();

        // The Button is added at runtime, so the prefab needs only an Image; its click listener
        // opens the description for the stored hero.
        button = gameObject.AddComponent<Button>();
        button.onClick.AddListener(ShowHero);


    }

    public void AddChar(CharakterData charakter)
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

    public void AddToSelected(int index)
    {
        if(currentChar != null)
        {
            heroSelectManager.SelectChar(index, currentChar);
        }
    }

    void ShowHero()
    {
        if(currentChar != null)
        {
            heroDescription.ShowDescritpion(currentChar);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // The placeholder fills the gap in the parent layout group while the portrait is lifted
        // out, so the other portraits do not shift during the drag.
        placeholder = new GameObject();
        placeholder.transform.SetParent(this.transform.parent);
        LayoutElement ple = placeholder.AddComponent<LayoutElement>();
        ple.flexibleWidth = 0;
        ple.flexibleHeight = 0;
        placeholder.transform.SetSiblingIndex(this.transform.GetSiblingIndex());
        parentToReturnTo = this.transform.parent;
        placeholderParent = parentToReturnTo;
        // Reparenting to the grandparent takes the portrait out of the layout group, so the
        // position set in OnDrag is not overridden by the layout.
        this.transform.SetParent(this.transform.parent.parent);
        // Raycasts have to pass through the dragged portrait so the drop zone under the pointer
        // receives OnDrop; this requires a CanvasGroup on the same object.
        GetComponent<CanvasGroup>().blocksRaycasts = false;
        ShowHero();
        
    }

    public void OnDrag(PointerEventData eventData)
    {
        this.transform.position = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        this.transform.SetParent(parentToReturnTo);
        this.transform.SetSiblingIndex(placeholder.transform.GetSiblingIndex());
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        Destroy(placeholder);
    }

    
}
