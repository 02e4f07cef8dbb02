/*
 * A base MonoBehaviour whose virtual hooks for timer, bet, room, history, rank and loading events
 * do nothing, so subclasses override only the ones they need. Its own behaviour is limited to
 * writing room info into three Text fields and storing a room type.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameIDManager : MonoBehaviour
{
    public Text ctry;
    [HideInInspector]
    public int curRoomType;
    public Text dTimee;

    public Text idText;

    public virtual void OnNumberDigit(int digit)
    {
    }

    public virtual void OnTimerStart()
    {
    }

    public virtual void OnTimerStop()
    {
    }

    public virtual void ShowRoomInfo(int room, string gid, string dtime)
    {
        ctry.text = WriteAllCoinData.GetCoinLotteryName(room);
        idText.text = gid;
        dTimee.text = dtime;
        // Each call pins the time text to x -50, y 0 relative to its anchors, replacing any
        // position set earlier.
        dTimee.GetComponent<RectTransform>().anchoredPosition = new Vector2(-50, 0);
    }

    public virtual void OnBetStart()
    {
    }

    public virtual void OnBetEnd()
    {
    }

    public virtual void OnRoomUpdated(LotteryProto.oneRoom oneRoom)
    {
    }

    public virtual void SetRoomTypeValue(int type)
    {
        curRoomType = type;
    }

    public virtual void OnHistoryLoaded()
    {
    }

    public virtual void OnRowFocused(int itemId)
    {
    }

    public virtual void OnStakeDigit(int digit)
    {
    }

    public virtual void OnResumed()
    {
    }

    public virtual void OnWinnerShown()
    {
    }

    public virtual void OnRankUpdated(int rank)
    {
    }

    public virtual void OnLoadingChanged(bool loading)
    {
    }
}
