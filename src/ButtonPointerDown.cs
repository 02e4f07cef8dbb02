/*
 * Forwards pointer-down, drag and pointer-up events from Unity's UI event system to the three
 * delegate fields, which other code assigns. The Invoke methods fire the same delegates from code,
 * with no real input event needed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonPointerDown : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    /// <summary>
    /// One signature serves all three events, so a single handler method can be attached to any of
    /// the fields.
    /// </summary>
    public delegate void PointerEventCallback(PointerEventData eventData);

    public PointerEventCallback onPointDown;
    public PointerEventCallback onDrag;
    public PointerEventCallback onPointUp;

    #region IPointerUpHandler implementation

    /// <summary>
    /// Each handler checks for null first, so an event with no delegate assigned does nothing.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        if (onPointUp != null)
        {
            onPointUp(eventData);
        }
    }

    #endregion

    #region IDragHandler implementation

    public void OnDrag(PointerEventData eventData)
    {
        if (onDrag != null)
        {
            onDrag(eventData);
        }
    }

    #endregion

    #region IPointerDownHandler implementation

    public void OnPointerDown(PointerEventData eventData)
    {
        if (onPointDown != null)
        {
            onPointDown(eventData);
        }
    }

    #endregion

    public void InvokeDrag(PointerEventData eventData)
    {
        if (onDrag != null)
        {
            onDrag(eventData);
        }
    }

    public void InvokePointerUp(PointerEventData eventData)
    {
        if (onPointUp != null)
        {
            onPointUp(eventData);
        }
    }

    public void InvokePointerDown(PointerEventData eventData)
    {
        if (onPointDown != null)
        {
            onPointDown(eventData);
        }
    }
}
