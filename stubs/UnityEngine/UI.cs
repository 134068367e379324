// Plain stand-in for the Unity engine: the UI components (state only; nothing is drawn or laid out).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI;

public class Graphic : MonoBehaviour
{
    public Color color = Color.white;
}

public class Image : Graphic
{
    public Sprite sprite;
    [SerializeField] float fill = 1f;
    public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
}

public class Text : Graphic
{
    public string text = "";
}

public class Selectable : MonoBehaviour
{
    public bool interactable = true;
}

public class Button : Selectable, IPointerClickHandler
{
    [Serializable] public class ButtonClickedEvent : UnityEvent { }
    public ButtonClickedEvent onClick = new ButtonClickedEvent();

    // A click as the event system delivers it: only on an active, enabled, interactable button.
    public void OnPointerClick(PointerEventData eventData)
    {
        // eventData is not read, so every pointer button clicks, while Unity's Button reacts only
        // to the left one.
        if (isActiveAndEnabled && interactable) onClick.Invoke();
    }
}

public class Slider : Selectable
{
    [Serializable] public class SliderEvent : UnityEvent<float> { }
    public float minValue = 0f, maxValue = 1f;
    [SerializeField] float current;
    public SliderEvent onValueChanged = new SliderEvent();
    public float value
    {
        get => current;
        set { float v = Mathf.Clamp(value, minValue, maxValue); if (v == current) return; current = v; onValueChanged.Invoke(v); }
    }
}

public class Dropdown : Selectable
{
    [Serializable] public class DropdownEvent : UnityEvent<int> { }
    [SerializeField] int current;
    public DropdownEvent onValueChanged = new DropdownEvent();
    public int value
    {
        get => current;
        set { if (value == current) return; current = value; onValueChanged.Invoke(value); }
    }
}

public class LayoutElement : MonoBehaviour
{
    public float flexibleWidth = -1f, flexibleHeight = -1f;
}
