using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The joker table's two jackpots: the room's own (local) and the one shared by every room
/// (online).
/// </summary>
public class UIGame30JackpotBonus : MonoBehaviour
{
    [SerializeField]
    private Text mLocalText;
    [SerializeField]
    private Text mOnlineText;

    public void SetLocalJackpot(int value)
    {
        mLocalText.text = CoinFormatter.MoneyMinus(value);
    }

    public void SetOnlineJackpot(int value)
    {
        mOnlineText.text = CoinFormatter.MoneyMinus(value);
    }
}
