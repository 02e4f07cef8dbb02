/*
 * Shows a popup listing up to five lottery winners, filling two parallel sets of rows, titles and
 * close buttons with the same data. RequestWinnerList opens a waiting page, sends a JSON request
 * over the socket and subscribes to event 43. OnSC_WIN_WINNER_LOTTERY then builds the title, fills
 * each row's type and winner names, and hides unused rows. LateUpdate keeps the winnerS rows sized
 * from their name text, and both close buttons remove the popup through PageManager.
 */
using ClientProto;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIGame40LotteryNumberDetails : MonoBehaviour
{

    /// <summary>
    /// Every row needs "TextType" and "TextName" children, and the array needs at least five
    /// elements because the loops index 0 to 4.
    /// </summary>
    [SerializeField] private GameObject[] winner;
    [SerializeField] private Text txtTitle;
    [SerializeField] private Button close;

    /// <summary>
    /// These rows are filled in step with winner, but they are 600 wide and LateUpdate re-sizes
    /// them.
    /// </summary>
    [SerializeField] private GameObject[] winnerS;
    [SerializeField] private Text txtTitleS;
    [SerializeField] private Button closeS;



    /// <summary>
    /// The popup is removed by its PageManager key rather than by deactivating this object.
    /// </summary>
    private void OnClose()
    {
        PageManager.ClosePopupByKey(PageManager.LotteryNumbarDetailsPrefab);
    }
     /// <summary>
     /// Each row is set taller than its TextName, so this check stays true and all five rows are
     /// re-sized every frame to the name height plus 60. For example, a 40-high name gives a
     /// 100-high row, which replaces the +20 height set by the handler.
     /// </summary>
     private void LateUpdate()
    {
        if (winnerS[0].GetComponent<RectTransform>().sizeDelta.y
            != winnerS[0].transform.Find("TextName").GetComponent<RectTransform>().sizeDelta.y)
        {
            // The resize also runs on hidden rows.
            for (int i = 0; i < 5; i++)
            {
                winnerS[i].GetComponent<RectTransform>().sizeDelta = new Vector2(600, winnerS[i].transform.Find("TextName").GetComponent<RectTransform>().sizeDelta.y+60);
            }
        }

    }
    /// <summary>
    /// The event subscription outlives OnDisable and is dropped only here.
    /// </summary>
    private void OnDestroy()
    {
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(43, this.OnSC_WIN_WINNER_LOTTERY);
    }
    private void OnDisable()
    {
        close.onClick.RemoveListener(OnClose);
        closeS.onClick.RemoveListener(OnClose);
    }


    /// <summary>
    /// Listeners are added here and removed in OnDisable, so enabling the popup again does not
    /// stack OnClose calls.
    /// </summary>
    private void OnEnable()
    {
        close.onClick.AddListener(OnClose);
        closeS.onClick.AddListener(OnClose);
    }

    public void RequestWinnerList(string periode, int countryType)
    {
        Debug.Log("查询中奖号码的人数");
        PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
        CS_WIN_WINNER_Lottery order = new CS_WIN_WINNER_Lottery
        {
            cmd = 108,
            periode = periode,
            countryType = countryType
        };
        SocketManager.SendRaw(JsonUtility.ToJson(order), false);

        // Removing before adding keeps a single subscription when this method runs more than once.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(43, this.OnSC_WIN_WINNER_LOTTERY);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(43, this.OnSC_WIN_WINNER_LOTTERY);
    }


    private void OnSC_WIN_WINNER_LOTTERY(int ge, object value)
    {
        // The event payload must be this type, or the cast throws.
        ClientProto.SC_WIN_WINNER_LOTTERY gameWinnerInfo = (ClientProto.SC_WIN_WINNER_LOTTERY)value;
        // An unlisted countryType leaves this empty, so the title becomes "-<periode> Winner".
        string countryTypeStr = string.Empty;
        switch (gameWinnerInfo.countryType)
        {
            case 1:
                countryTypeStr =  "INDOLOTERE 11.30";
                break;
            case 3:
                countryTypeStr = "CHINA4D";
                break;
            case 2:
                countryTypeStr = "KOREA";
                break;
            case 4:
                countryTypeStr = "SINGAPORE";
                break;
            case 5:
                countryTypeStr =  "SINGAPORE49";
                break;
            case 6:
                countryTypeStr =  "INDOLOTERE 17.30";
                break;
        }
        txtTitle.text = countryTypeStr+ "-" +gameWinnerInfo.periode + " Winner";
        txtTitleS.text =  countryTypeStr+ "-" +gameWinnerInfo.periode + " Winner";
        // The popup always has five slots: detail entries past the fifth are not shown, and slots
        // past detail.Length are hidden.
        for (int i = 0; i < 5; i++)
        {
            if (i < gameWinnerInfo.detail.Length)
            {
                // The 2D kinds get their labels; any other kind (4D, 3D) shows its name as sent.
                switch (gameWinnerInfo.detail[i].gameShow)
                {
                    case "2D_FRONT":
                        winner[i].transform.Find("TextType").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_2DFRONT);
                        winnerS[i].transform.Find("TextType").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_2DFRONT);
                        break;
                    case "2D_MIDDLE":
                        winner[i].transform.Find("TextType").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_2DMIDDLE);
                        winnerS[i].transform.Find("TextType").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_2DMIDDLE);
                        break;
                    case "2D_REAR":
                        winner[i].transform.Find("TextType").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_2DREAR);
                        winnerS[i].transform.Find("TextType").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_2DREAR);
                        break;
                    default:
                        winner[i].transform.Find("TextType").GetComponent<Text>().text = gameWinnerInfo.detail[i].gameShow;
                        winnerS[i].transform.Find("TextType").GetComponent<Text>().text = gameWinnerInfo.detail[i].gameShow;
                        break;
                }

               
                winner[i].transform.Find("TextName").GetComponent<Text>().text = gameWinnerInfo.detail[i].winner;
                // The row height is the TextName's current height plus 120, at a fixed width of
                // 943.4.
                winner[i].GetComponent<RectTransform>().sizeDelta = new Vector2(943.4f, winner[i].transform.Find("TextName").GetComponent<RectTransform>().sizeDelta.y + 120);
                winner[i].SetActive(true);


                winnerS[i].transform.Find("TextName").GetComponent<Text>().text = gameWinnerInfo.detail[i].winner;
                winnerS[i].GetComponent<RectTransform>().sizeDelta = new Vector2(600, winnerS[i].transform.Find("TextName").GetComponent<RectTransform>().sizeDelta.y +20);

                Debug.Log("高度为：" +   winnerS[i].transform.Find("TextName").GetComponent<RectTransform>().sizeDelta.y);
                winnerS[i].SetActive(true);
            }
            else
            {
                // Hidden rows keep the text from earlier results.
                winner[i].SetActive(false);
                winnerS[i].SetActive(false);
            }
        }
    }

}
