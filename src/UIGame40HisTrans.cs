/*
 * Shows lottery transaction history five records per page, mirrored onto two parallel sets of
 * controls (the plain fields and their S-suffixed twins), which every path here updates together.
 * RequestHistory sends a query over the socket and subscribes to global event 11. When the reply
 * arrives, onHisTransGet stores it, resets to page one and calls getHisData to fill the visible
 * rows. The page buttons move curTab and redraw through the same getHisData path, so they read the
 * list stored by the last reply. Button listeners follow OnEnable/OnDisable, while the event
 * listener is removed only in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
using System;
using DG.Tweening;

public class UIGame40HisTrans : MonoBehaviour
{
    [SerializeField]
    private GameObject[] obj;
    [SerializeField]
    private Text txtTab;
    [SerializeField]
    private Button lastBtn;
    [SerializeField]
    private Button nextBtn;
    [SerializeField]
    private Button closeBtn;
    [SerializeField]
    private Button close2Btn;

    [SerializeField]
    private GameObject[] objS;
    [SerializeField]
    private Text txtTabS;
    [SerializeField]
    private Button lastBtnS;
    [SerializeField]
    private Button nextBtnS;
    [SerializeField]
    private Button closeBtnS;
    [SerializeField]
    private Button close2BtnS;

    private LotteryHistoryEvent his = default(LotteryHistoryEvent);
    /// <summary>
    /// One-based current page; the page buttons never move it below 1 or past allTab.
    /// </summary>
    private int curTab = 1;
    /// <summary>
    /// Page count, set on each reply as the record count over five rounded up; for example, 12
    /// records give 3.
    /// </summary>
    private double allTab = 1;

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void OnEnable()
    {
        lastBtn.onClick.AddListener(LastTurePage);
        nextBtn.onClick.AddListener(NextTurePage);
        closeBtn.onClick.AddListener(CloseBtnClick);
        close2Btn.onClick.AddListener(CloseBtnClick);

        lastBtnS.onClick.AddListener(LastTurePage);
        nextBtnS.onClick.AddListener(NextTurePage);
        closeBtnS.onClick.AddListener(CloseBtnClick);
        close2BtnS.onClick.AddListener(CloseBtnClick);
    }

    private void OnDisable()
    {
        lastBtn.onClick.RemoveListener(LastTurePage);
        nextBtn.onClick.RemoveListener(NextTurePage);
        closeBtn.onClick.RemoveListener(CloseBtnClick);
        close2Btn.onClick.RemoveListener(CloseBtnClick);

        lastBtnS.onClick.RemoveListener(LastTurePage);
        nextBtnS.onClick.RemoveListener(NextTurePage);
        closeBtnS.onClick.RemoveListener(CloseBtnClick);
        close2BtnS.onClick.RemoveListener(CloseBtnClick);
    }

    #region 按钮

    void CloseBtnClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds3.Lottery_CLICK));
        PageManager.ClosePopupByKey(PageManager.LotteryTransctionPrefab);
    }

    void NextTurePage()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds3.Lottery_CLICK));
        // On the last page the press leaves curTab unchanged but still redraws the label and rows.
        if (curTab < allTab)
        {
            curTab++;
        }
        txtTab.text = curTab + "/" + allTab;
        txtTabS.text = curTab + "/" + allTab;
        getHisData();
    }

    void LastTurePage()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds3.Lottery_CLICK));
        if (curTab > 1)
        {
            curTab--;
        }
        txtTab.text = curTab + "/" + allTab;
        txtTabS.text = curTab + "/" + allTab;
        getHisData();
    }
    #endregion

    public void RequestHistory()
    {
        PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
        string requestString = JsonUtility.ToJson(new CS_SUBS_QUERY_LOTTERY_HISTORY
        {
            cmd = 106,
            countryType = 0,
            isBetList = false,
        });
        SocketManager.SendRaw(requestString, false);

        // Removing before adding keeps a single subscription when the history is requested more
        // than once.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(11, onHisTransGet);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(11, onHisTransGet);
    }

    public void OpenHistory()
    {
        RequestHistory();
    }

    private void OnDestroy()
    {
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(11, onHisTransGet);
    }

    private void getHisData()
    {
        int i = 0;
        // A page is full when all five of its slots exist in the list; otherwise it shows the
        // remainder. With 12 records on page 3, 15 > 12, so i = 12 % 5 = 2 and the rows show
        // records 10 and 11.
        if (curTab * 5 <= his.his.Count)
        {
            i = 5;
        }
        else
        {
            i = his.his.Count % 5;
        }

        for (int n = 0; n < 5; n++)
        {
            // Slots past i are hidden so rows from a previously shown page do not stay visible.
            if (n >= i)
            {
                obj[n].SetActive(false);
                objS[n].SetActive(false);
            }
            else
            {
                obj[n].SetActive(true);
                obj[n].GetComponent<UIGame40HisTransItem>().SetData(his.his[(curTab - 1) * 5 + n]);
                objS[n].SetActive(true);
                objS[n].GetComponent<UIGame40HisTransItem>().SetData(his.his[(curTab - 1) * 5 + n]);
            }
        }
    }

    /// <summary>
    /// The reply replaces the whole record list, recounts the pages and returns to the first
    /// page.
    /// </summary>
    private void onHisTransGet(int eventID, object data)
    {
        his = (LotteryHistoryEvent)data;
        curTab = 1;
        // Dividing by 5.0f keeps the fraction so Math.Ceiling rounds a partial page up; integer
        // division would drop it.
        allTab = Math.Ceiling(his.his.Count / 5.0f);
        txtTab.text = curTab + "/" + allTab;
        txtTabS.text = curTab + "/" + allTab;
        getHisData();
    }
}
