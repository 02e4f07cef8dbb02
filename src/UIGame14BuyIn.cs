using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Big Two sit-down popup (bundle prefab Game14Buy): shows the player's coin and the
/// room's stake and, on confirm, asks the server for the chosen chair. A player whose coin is
/// below one stake cannot sit; a tip says so. The server's sit-down push (CMD_ROOM_SITDOWN)
/// then updates the room.
/// </summary>
public class UIGame14BuyIn : MonoBehaviour
{
    /// <summary>The sit-down request: the room-level command CMD_ROOM_SITDOWN.</summary>
    [Serializable]
    private class SitDownRequest
    {
        public int cmd;
        public SitDownRequestBody body = new SitDownRequestBody();
    }

    [Serializable]
    private class SitDownRequestBody
    {
        public string gameid;
        public string roomid;
        public int chair;
        public long coin;
    }

    [SerializeField]
    private Text mCoinText;
    [SerializeField]
    private Text mStakeText;
    [SerializeField]
    private Button mConfirmButton;
    [SerializeField]
    private Button mCloseButton;

    private long mCoin;
    private long mSmallStake;
    private string mRoomId = string.Empty;
    private int mChair;

    void Awake()
    {
        mConfirmButton.onClick.AddListener(OnConfirmButton);
        mCloseButton.onClick.AddListener(OnCloseButton);
    }

    /// <summary>
    /// Fills the popup for a chair of the room. With sitNow the request goes out at once, as if
    /// confirmed.
    /// </summary>
    public void Init(long coin, long smallStake, string roomId, int chair, bool sitNow)
    {
        mCoin = coin;
        mSmallStake = smallStake;
        mRoomId = roomId;
        mChair = chair;
        mCoinText.text = CoinFormatter.MoneyMinus(coin);
        mStakeText.text = CoinFormatter.MoneyMinus(smallStake);
        if (sitNow)
        {
            SitDown();
        }
    }

    private void OnConfirmButton()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(BigTwoEvent.BigTwo_Sit));
        SitDown();
    }

    private void OnCloseButton()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(BigTwoEvent.BigTwo_Close));
        PageManager.ClosePopupByKey(PageManager.Game14BuyPrefab);
    }

    private void SitDown()
    {
        if (mCoin < mSmallStake)
        {
            ShowTip(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
            return;
        }
        SitDownRequest request = new SitDownRequest();
        request.cmd = (int)CommandCodes.CMD_ROOM_SITDOWN;
        request.body.gameid = UIGame14Root.GAME_ID;
        request.body.roomid = mRoomId;
        request.body.chair = mChair;
        request.body.coin = mCoin;
        PageManager.ClosePopupByKey(PageManager.Game14BuyPrefab);
        PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
        SocketManager.SendRaw(JsonUtility.ToJson(request), false);
    }

    private void ShowTip(string tip)
    {
        GameObject page = PageManager.OpenPage(PageManager.TipsPagePath(), false);
        if (page != null)
        {
            UITipsPage tips = page.GetComponent<UITipsPage>();
            if (tips != null)
            {
                tips.ShowTips(tip, 1f);
            }
        }
    }
}
