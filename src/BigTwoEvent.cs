/// <summary>
/// Assigns integer codes 0 through 20 to twenty-one named events; BigTwo_NONE is zero, so an
/// uninitialized field of this enum holds it.
/// </summary>
public enum BigTwoEvent
{
    BigTwo_NONE = 0,
    BigTwo_START = 1,
    BigTwo_LOST_BG = 2,
    BigTwo_TIMEOne = 3,
    BigTwo_TIMES = 4,
    BigTwo_Speical = 5,
    BigTwo_Sit = 6,
    BigTwo_Win = 7,
    BigTwo_Click = 8,
    BigTwo_Close = 9,
    BigTwo_Pass = 10,
    BigTwo_UnGroup = 11,
    BigTwo_Group = 12,
    BigTwo_SendCard = 13,
    BigTwo_PutDCard = 14,
    BigTwo_HandUpCard = 15,
    BigTwo_SortCard = 16,
    BigTwo_CurPlay = 17,
    BigTwo_TurnSelf = 18,
    BigTwo_CardOpen = 19,
    BigTwo_Shuffle = 20,
}
