/*
 * Shows the last prize draw of one country. initLotteryInfo clears the texts, subscribes
 * OnWinNumberGet to event 42 and, if asked, sends the request while the network tips page is open.
 * A reply for another country is dropped. An accepted reply is kept in last, which the data and
 * winners buttons need before they open their pages. Button listeners follow enable and disable;
 * the event listener is removed only on destroy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The lottery's prize numbers ("LotteryNumbar"): the last draw of a country (cmd 135, answered on
/// channel 42 as ClientProto.SC_WIN_NUMBER_LOTTERY), with buttons to the winning kinds
/// ("LotteryNumbarData") and the winners ("LotteryNumbarDetails") of that draw.
/// </summary>
public class UIGame40LotteryNumber : MonoBehaviour
{
    private const int WinNumberEvent = 42;

    /// <summary>
    /// Request of the prize numbers of a country.
    /// </summary>
    [Serializable]
    private class WinNumberRequest
    {
        public int cmd;
        public int countryType;
    }

    [SerializeField]
    private Text countryText;
    [SerializeField]
    private Text periodeText;
    [SerializeField]
    private Text[] numberTexts;
    [SerializeField]
    private Button dataButton;
    [SerializeField]
    private Button winnersButton;
    [SerializeField]
    private Button closeButton;

    private int countryType;
    /// <summary>
    /// The reply on screen; it is null until a reply for this country arrives, and both buttons do
    /// nothing while it is null.
    /// </summary>
    private ClientProto.SC_WIN_NUMBER_LOTTERY last;

    void OnEnable()
    {
        dataButton.onClick.AddListener(OnDataClick);
        winnersButton.onClick.AddListener(OnWinnersClick);
        closeButton.onClick.AddListener(OnClose);
    }

    /// <summary>
    /// OnEnable adds the listeners again on each enable, so removing them here keeps one click
    /// handler per button.
    /// </summary>
    void OnDisable()
    {
        dataButton.onClick.RemoveListener(OnDataClick);
        winnersButton.onClick.RemoveListener(OnWinnersClick);
        closeButton.onClick.RemoveListener(OnClose);
    }

    void OnDestroy()
    {
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(WinNumberEvent, OnWinNumberGet);
        }
    }

    /// <summary>
    /// Shows the prize numbers of country countryId; request asks the server for them.
    /// </summary>
    public void initLotteryInfo(int countryId, bool request)
    {
        countryType = countryId;
        // Cleared so that the buttons cannot open the previous country's draw before the new reply
        // arrives.
        last = null;
        countryText.text = WriteAllCoinData.GetCoinLotteryName(countryId);
        periodeText.text = string.Empty;
        foreach (Text t in numberTexts)
        {
            t.text = string.Empty;
        }
        // Removing before adding keeps a single listener when this is called repeatedly, for
        // example on each country switch.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(WinNumberEvent, OnWinNumberGet);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(WinNumberEvent, OnWinNumberGet);
        if (!request)
        {
            return;
        }
        PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
        SocketManager.SendRaw(JsonUtility.ToJson(new WinNumberRequest
        {
            cmd = (int)CommandCodes.CMD_QUERY_WINNUMBER_LOTTERY,
            countryType = countryId,
        }), false);
    }

    private void OnWinNumberGet(int eventId, object data)
    {
        ClientProto.SC_WIN_NUMBER_LOTTERY win = data as ClientProto.SC_WIN_NUMBER_LOTTERY;
        // A reply with countryType 0 is taken whatever country is shown. For example, while
        // country 3 is shown, replies for 3 and 0 pass and a reply for 5 is ignored.
        if (win == null || (win.countryType != 0 && win.countryType != countryType))
        {
            return;
        }
        // Kept even when winNumber is null; the data button then still does nothing, but the
        // winners button can open with this periode.
        last = win;
        periodeText.text = win.periode;
        if (win.winNumber == null)
        {
            return;
        }
        // Only three numbers exist. With five texts, slots 3 and 4 are emptied; with fewer than
        // three texts, the extra numbers are not shown.
        string[] numbers = { win.winNumber.number1st, win.winNumber.number2st, win.winNumber.number3st };
        for (int i = 0; i < numberTexts.Length; i++)
        {
            numberTexts[i].text = i < numbers.Length ? numbers[i] : string.Empty;
        }
    }

    private void OnDataClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds3.Lottery_CLICK));
        // The data page needs the winning numbers themselves, so a draw without them opens
        // nothing.
        if (last == null || last.winNumber == null)
        {
            return;
        }
        GameObject page = PageManager.OpenPage(PageManager.LotteryNumbarDataPrefab, PlayerPrefKeys.LotteryName);
        if (page != null && page.GetComponent<UIGame40LotteryNumberData>() != null)
        {
            page.GetComponent<UIGame40LotteryNumberData>().ShowWinNumbers(last.winNumber);
        }
    }

    private void OnWinnersClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds3.Lottery_CLICK));
        if (last == null)
        {
            return;
        }
        GameObject page = PageManager.OpenPage(PageManager.LotteryNumbarDetailsPrefab, PlayerPrefKeys.LotteryName);
        if (page != null && page.GetComponent<UIGame40LotteryNumberDetails>() != null)
        {
            // The winners page asks for its list with the kept draw's periode and the country this
            // page was opened for.
            page.GetComponent<UIGame40LotteryNumberDetails>().RequestWinnerList(last.periode, countryType);
        }
    }

    private void OnClose()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds3.Lottery_CLICK));
        PageManager.ClosePopupByKey(PageManager.LotteryNumbarPrefab);
    }
}
