// Plain stand-in for the Unity engine: event-system handlers and data; with no UI layout here EventSystem.RaycastAll finds nothing, so the host calls the handlers itself.
using System.Collections.Generic;

namespace UnityEngine.EventSystems;

public interface IEventSystemHandler { }
public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

public class PointerEventData
{
    public Vector2 position;
    public GameObject pointerDrag;
    public PointerEventData(EventSystem eventSystem) { }
}

public struct RaycastResult
{
    public GameObject gameObject;
}

public class EventSystem : MonoBehaviour
{
    public static EventSystem current { get; set; }
    void OnEnable() => current = this;
    void OnDisable() { if (current == this) current = null; }
    public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) => raycastResults.Clear();
}
