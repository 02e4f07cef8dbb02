using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Click relay for objects that are not Buttons (room tabs, keypad digits, history rows): the
/// event system's click on the object is handed to onClick with the object itself, so one handler
/// can serve many objects and tell them apart by name.
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler
{
    public delegate void PointerClickHandler(GameObject go, PointerEventData eventData);

    /// <summary>
    /// Callers add and remove with += and -=, or drop every handler by setting null.
    /// </summary>
    public PointerClickHandler onClick;

    /// <summary>
    /// The object's listener, added on first use, so every caller of one object shares it.
    /// </summary>
    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            onClick(gameObject, eventData);
        }
    }
}
