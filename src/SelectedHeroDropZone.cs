/*
 * Drop target for one selected-hero slot. Its sibling index, read once in Start, is the slot index
 * passed to AvailableHeroes.AddToSelected, so the order of the zones in the hierarchy decides
 * which slot each one fills.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SelectedHeroDropZone : MonoBehaviour, IDropHandler
{
    int indexInHirachi;
    // Start is called before the first frame update
    void Start()
    {
        indexInHirachi = this.transform.GetSiblingIndex();
    }

    public void OnDrop(PointerEventData eventData)
    {
        AvailableHeroes availableHero = eventData.pointerDrag.GetComponent<AvailableHeroes>();

        if(availableHero != null)
        {
            availableHero.AddToSelected(indexInHirachi);
        }
    }
}
