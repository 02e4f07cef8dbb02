/*
 * Each instance marks one betting spot on the table. Pressing it reports the spot index through
 * onTableChipsPress and opens the root's bet floating box at the pointer, and releasing it reports
 * the index through onTableChipsExit and closes the box. isPress lets the press callback fire once
 * until a release clears it, while the box is repositioned on every press. HandlePointerPress and
 * HandlePointerRelease repeat the interface handlers for direct callers, and the Get/Set and
 * Read/Write accessor pairs share the same two fields.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIGame12TableChipsPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private int spotIndex;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool showOnTop;

    public UIGame12TableChipsPress.ChipSelectHandler onTableChipsPress;
    public UIGame12TableChipsPress.ChipSelectHandler onTableChipsExit;

    /// <summary>
    /// Set on the first press and cleared on release, so repeated downs without an up don't resend
    /// onTableChipsPress.
    /// </summary>
    private bool isPress;

    public void SetSpotIndex(int value)
    {
        spotIndex = value;
    }

    internal bool GetShowOnTop()
    {
        return showOnTop;
    }

    public void OnPointerDown(PointerEventData evt)
    {
        if (!this.isPress)
        {
            if (this.onTableChipsPress != null)
            {
                this.onTableChipsPress(this.ReadSpotIndex());
            }
            this.isPress = true;
        }
        if (Game12.UIGame12Root.GetInstance())
        {
            Vector3 position = new Vector3();
            // Maps the screen point onto the plane of the parent's RectTransform; if that fails,
            // the box is not shown, though the press callback has already fired.
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(base.transform.parent.gameObject.GetComponent<RectTransform>(), evt.position, evt.enterEventCamera, out position))
            {
                Game12.UIGame12Root.GetInstance().ShowBetFloatingBox(this.ReadSpotIndex(), false, this.ReadShowOnTop(), position);
            }
        }
    }

    public int GetSpotIndex()
    {
        return spotIndex;
    }

    internal void SetShowOnTop(bool value)
    {
        showOnTop = value;
    }

    public void OnPointerUp(PointerEventData evt)
    {
        // Cleared before the callback, so a handler that starts a new press sees the spot as
        // released.
        this.isPress = false;
        if (this.onTableChipsExit != null)
        {
            this.onTableChipsExit(this.ReadSpotIndex());
        }
        if (Game12.UIGame12Root.GetInstance())
        {
            Game12.UIGame12Root.GetInstance().CloseFloatingBox();
        }
    }

    /// <summary>
    /// Same steps as OnPointerUp, and it ignores the event data it is given.
    /// </summary>
    public void HandlePointerRelease(PointerEventData eventData)
    {
        isPress = false;
        if (onTableChipsExit != null) {
            onTableChipsExit(ReadSpotIndex());
        }
        if (Game12.UIGame12Root.GetInstance()) {
            Game12.UIGame12Root.GetInstance().CloseFloatingBox();
        }
    }

    /// <summary>
    /// Same steps as OnPointerDown and shares isPress with it, so a press through either path
    /// blocks the press callback on the other until a release.
    /// </summary>
    public void HandlePointerPress(PointerEventData eventData)
    {
        if (!this.isPress)
        {
            if (this.onTableChipsPress != null)
            {
                this.onTableChipsPress(this.ReadSpotIndex());
            }
            this.isPress = true;
        }
        if (Game12.UIGame12Root.GetInstance()) {
            Vector3 position = new Vector3();
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(base.transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out position))
            {
                Game12.UIGame12Root.GetInstance().ShowBetFloatingBox(this.ReadSpotIndex(), false, this.ReadShowOnTop(), position);
            }
        }
    }

    /// <summary>
    /// Same field as SetShowOnTop; the Read and Write pairs share state with the Get and Set
    /// pairs.
    /// </summary>
    internal void WriteShowOnTop(bool value)
    {
        this.showOnTop = value;
    }

    public void WriteSpotIndex(int value)
    {
        this.spotIndex = value;
    }

    public int ReadSpotIndex()
    {
        return this.spotIndex;
    }

    internal bool ReadShowOnTop()
    {
        return this.showOnTop;
    }

    public delegate void ChipSelectHandler(int value);
}
