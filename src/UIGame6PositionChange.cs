using UnityEngine;

/// <summary>
/// Seven poker's layout keeper: which way the table is held. The table's Update reports the
/// device's tilt here; a change of layout is kept in CurPositionType and announced through
/// onWhirlEvent, on which the game's dialogs (UIGame6DialogBase) turn their "Root" over
/// DotweenTime seconds.
/// </summary>
public class UIGame6PositionChange : LMMonoSingleton<UIGame6PositionChange>
{
    /// <summary>
    /// The numbers are read as angles by the dialogs: 0 (horizontal) is upright, any other value
    /// turns the dialog 90 degrees.
    /// </summary>
    public enum enPositionType
    {
        HorizontalScreen = 0,
        VerticalScreen = 1,
    }

    public delegate void HandleUIWhirlDelegate();

    /// <summary>Raised once per change of layout, after CurPositionType holds the new one.</summary>
    public event HandleUIWhirlDelegate onWhirlEvent;

    /// <summary>Seconds a dialog takes to turn to the new layout.</summary>
    public float DotweenTime = 0.3f;

    private enPositionType mCurPositionType = enPositionType.HorizontalScreen;

    public enPositionType CurPositionType
    {
        get { return mCurPositionType; }
    }

    /// <summary>
    /// Asking for the layout already held does nothing, so the tilt the table reports every frame
    /// turns the dialogs only once.
    /// </summary>
    public void UIPositionChange(enPositionType type)
    {
        if (type == mCurPositionType)
        {
            return;
        }
        mCurPositionType = type;
        if (onWhirlEvent != null)
        {
            onWhirlEvent();
        }
    }
}
