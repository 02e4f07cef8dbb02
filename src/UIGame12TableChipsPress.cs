using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Reports presses on one betting spot and shows a floating bet box at the touch point; released on
/// pointer up.
/// </summary>
public class UIGame12TableChipsPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private int chipValue;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool isSelected;

    public UIGame12TableChipsPress.ChipSelectHandler onTableChipsPress;
    public UIGame12TableChipsPress.ChipSelectHandler onTableChipsExit;

    private bool isPress;

    public void SetChipValue(int value)
    {
        chipValue = value;
    }

    internal bool GetIsSelected()
    {
        return isSelected;
    }

    /// <summary>
    /// The press callback fires once per press; isPress blocks repeats until OnPointerUp clears it,
    /// but the floating box is reshown on every call.
    /// </summary>
    public void OnPointerDown(PointerEventData evt)
    {
        if (!this.isPress)
        {
            if (this.onTableChipsPress != null)
            {
                this.onTableChipsPress(this.ReadChipValue());
            }
            this.isPress = true;
        }
        if (Game12.UIGame12Root.GetInstance())
        {
            Vector3 position = new Vector3();
            // The touch is projected onto the parent's rectangle, so the box is placed in the
            // parent's space; if the projection fails, no box is shown.
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(base.transform.parent.gameObject.GetComponent<RectTransform>(), evt.position, evt.enterEventCamera, out position))
            {
                Game12.UIGame12Root.GetInstance().ShowBetFloatingBox(this.ReadChipValue(), false, this.ReadIsSelected(), position);
            }
        }
    }

    public int GetChipValue()
    {
        return chipValue;
    }

    internal void SetIsSelected(bool value)
    {
        isSelected = value;
    }

    /// <summary>
    /// The release callback and box close run on every call, even without a matching press.
    /// </summary>
    public void OnPointerUp(PointerEventData evt)
    {
        this.isPress = false;
        if (this.onTableChipsExit != null)
        {
            this.onTableChipsExit(this.ReadChipValue());
        }
        if (Game12.UIGame12Root.GetInstance())
        {
            Game12.UIGame12Root.GetInstance().CloseFloatingBox();
        }
    }

    /// <summary>
    /// Same steps as OnPointerUp, for callers that forward pointer events themselves.
    /// </summary>
    public void HandlePointerRelease(PointerEventData eventData)
    {
        isPress = false;
        if (onTableChipsExit != null) {
            onTableChipsExit(ReadChipValue());
        }
        if (Game12.UIGame12Root.GetInstance()) {
            Game12.UIGame12Root.GetInstance().CloseFloatingBox();
        }
    }

    /// <summary>
    /// Same steps as OnPointerDown, for callers that forward pointer events themselves.
    /// </summary>
    public void HandlePointerPress(PointerEventData eventData)
    {
        if (!this.isPress)
        {
            if (this.onTableChipsPress != null)
            {
                this.onTableChipsPress(this.ReadChipValue());
            }
            this.isPress = true;
        }
        if (Game12.UIGame12Root.GetInstance()) {
            Vector3 position = new Vector3();
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(base.transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out position))
            {
                Game12.UIGame12Root.GetInstance().ShowBetFloatingBox(this.ReadChipValue(), false, this.ReadIsSelected(), position);
            }
        }
    }

    /// <summary>
    /// Same field as SetIsSelected; the Read and Write pairs share state with the Get and Set
    /// pairs.
    /// </summary>
    internal void WriteIsSelected(bool value)
    {
        this.isSelected = value;
    }

    public void WriteChipValue(int value)
    {
        this.chipValue = value;
    }

    public int ReadChipValue()
    {
        return this.chipValue;
    }

    internal bool ReadIsSelected()
    {
        return this.isSelected;
    }

    public delegate void ChipSelectHandler(int value);
}
