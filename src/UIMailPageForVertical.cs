/*
 * Runs a mail screen that is built twice, once under the H-suffixed objects and once under the
 * V-suffixed ones, and keeps each pair of buttons, tab images, item lists and read panels in step.
 * Tab and send actions send JSON requests through SocketManager. Replies come back to three
 * handlers that OnEnable registers and OnDisable clears, so replies reach the UI only while the
 * component is enabled. A mailbox query clears both item lists at once, and its reply fills them
 * with one H item and one V item per mail, in the same order. Reading and deleting a mail share
 * one request whose isRead flag picks the action; the reply either marks the matching items read
 * or destroys them.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMailPageForVertical : MonoBehaviour
{
    /// <summary>
    /// Every widget below comes as an H and V pair, and every method writes to both so the two
    /// layouts show the same state.
    /// </summary>
    [SerializeField]
    private Button m_BackButtonH;
    [SerializeField]
    private Button m_BackButtonV;
    [SerializeField]
    private Button m_InboxButtonH;
    [SerializeField]
    private Button m_InboxButtonV;
    [SerializeField]
    private Button m_OutboxButtonH;
    [SerializeField]
    private Button m_OutboxButtonV;
    [SerializeField]
    private Button m_SendButtonH;
    [SerializeField]
    private Button m_SendButtonV;
    [SerializeField]
    private GameObject m_RootObjectH;
    [SerializeField]
    private GameObject m_RootObjectV;
    /// <summary>
    /// Cloned once per mail in OnReplyQueryMail. Each clone must carry a UIMailPageItemForVertical,
    /// because the reply handlers fetch it with GetComponent and call it without a null check.
    /// </summary>
    [SerializeField]
    private GameObject m_MailItemPrefabH;
    [SerializeField]
    private GameObject m_MailItemPrefabV;
    [SerializeField]
    private Image m_InboxImageH;
    [SerializeField]
    private Image m_InboxImageV;
    [SerializeField]
    private Image m_OutboxImageH;
    [SerializeField]
    private Image m_OutboxImageV;
    /// <summary>
    /// These two sprites are swapped onto the inbox and outbox tab images to mark which tab is
    /// active.
    /// </summary>
    [SerializeField]
    private Sprite mSelectSprite;
    [SerializeField]
    private Sprite mUnSelectSprite;
    /// <summary>
    /// Read panel shown by ShowReadPage and hidden again by the close, delete and reply handlers.
    /// </summary>
    [SerializeField]
    private GameObject m_ReadPageH;
    [SerializeField]
    private GameObject m_ReadPageV;
    [SerializeField]
    private Text m_ReadPageTitleH;
    [SerializeField]
    private Text m_ReadPageTitleV;
    [SerializeField]
    private Text m_ReadPageDateH;
    [SerializeField]
    private Text m_ReadPageDateV;
    [SerializeField]
    private Text m_ReadPageContentH;
    [SerializeField]
    private Text m_ReadPageContentV;
    [SerializeField]
    private Button m_ReadPageDeleteBtnH;
    [SerializeField]
    private Button m_ReadPageDeleteBtnV;
    [SerializeField]
    private Button m_ReadPageReplyBtnH;
    [SerializeField]
    private Button m_ReadPageReplyBtnV;
    [SerializeField]
    private Button m_ReadPageCloseBtnH;
    [SerializeField]
    private Button m_ReadPageCloseBtnV;

    /// <summary>
    /// Mail last opened in the read panel. OnDeleteClicked reads its mailid, so ShowReadPage has to
    /// run before delete can be pressed.
    /// </summary>
    private ClientProto.MailItem mNowReadMail = null;
    /// <summary>
    /// Decides which box QueryMail asks for; true means inbox. It starts on inbox, only the two tab
    /// handlers change it, and the refresh after a successful send reuses it.
    /// </summary>
    private bool mSelectedInbox = true;

    /// <summary>
    /// Marks the inbox as selected, swaps the tab sprites on both layouts, then reloads the list
    /// for that box.
    /// </summary>
    private void DoSelectInboxButton()
    {
        Debug.Log("收信箱");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.COMPLETE_TAB_SWITCH);
        mSelectedInbox = true;
        m_InboxImageH.sprite = mSelectSprite;
        m_InboxImageV.sprite = mSelectSprite;
        m_OutboxImageH.sprite = mUnSelectSprite;
        m_OutboxImageV.sprite = mUnSelectSprite;
        QueryMail(mSelectedInbox);
    }

    /// <summary>
    /// 发送删除、读取请求
    /// </summary>
    private void DoReadMail(string mailId, bool isRead)
    {
        // Builds the read/delete request: isRead true asks for mailId to be marked read, false
        // asks for it to be deleted. OnReplyReadMail branches on the isRead field of the reply.
        ClientProto.CS_CMD_READ_MAIL query = new ClientProto.CS_CMD_READ_MAIL();
        query.cmd = 40;
        query.body = new ClientProto.CS_CMD_READ_MAIL_body();
        query.body.isRead = isRead;
        query.body.mailId = mailId;
        // JsonUtility writes only public and serialized fields, so only those parts of query reach
        // the socket.
        string str = JsonUtility.ToJson(query);
        SocketManager.SendRaw(str, false);
    }

    private void DoSendButton()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.COMPLETE_TAB_SWITCH);
        Debug.Log("发送");
        // Opens the compose page and clears its recipient to an empty string. If the page or its
        // UISendMailPage component is not found, nothing else happens.
        GameObject obj = PageManager.OpenPage(PageManager.SendMailPagePath(), false);
        if (obj != null)
        {
            UISendMailPage data = obj.GetComponent<UISendMailPage>();
            if (data != null)
            {
                data.SetCurrRecipient(string.Empty);
            }
        }
    }

    /// <summary>
    /// Hides both read panels, then opens the compose page. DoSendButton also sets the recipient
    /// empty here, so a reply does not prefill anything from mNowReadMail.
    /// </summary>
    public void OnReplyClicked()
    {
        m_ReadPageH.gameObject.SetActive(false);
        m_ReadPageV.gameObject.SetActive(false);
        DoSendButton();
    }

    //收到邮件的读取协议返回
    private void OnReplyReadMail(JsonEnvelope proto)
    {
        // Closes the wait popup that OnDeleteClicked opened. A read request sent from ShowReadPage
        // opens no wait popup before sending.
        PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
        if (proto != null)
        {
            ClientProto.SC_CMD_READ_MAIL data = proto.Parse<ClientProto.SC_CMD_READ_MAIL>();
            // A false result means the request failed. The failure tip then picks a read or delete
            // message based on isRead.
            if (true == data.body.result)
            {
                //读取：既更新UI
                if (true == data.body.isRead)
                {
                    UIMailPageItemForVertical item = null;
                    // Walks both item lists with one index, relying on OnReplyQueryMail adding H
                    // and V items in pairs so that child i of each root is the same mail. Only a V
                    // match ends the loop early. Example: with three mails and the target at index
                    // 1, the loop checks index 2, then marks both items at index 1 and stops.
                    for (int i = m_RootObjectH.transform.childCount - 1; i >= 0; i--)
                    {
                        item = m_RootObjectH.transform.GetChild(i).GetComponent<UIMailPageItemForVertical>();
                        if (item.GetMailId() == data.body.mailId)
                        {
                            item.SetReadAndHideRedDot();
                        }

                        item = m_RootObjectV.transform.GetChild(i).GetComponent<UIMailPageItemForVertical>();
                        if (item.GetMailId() == data.body.mailId)
                        {
                            item.SetReadAndHideRedDot();
                            break;
                        }
                    }
                }
                //删除：既从列表中移除
                else
                {
                    UIMailPageItemForVertical item = null;
                    // Uses the same paired walk as the read branch. Object.Destroy takes effect
                    // after the current frame, so childCount and child indices stay stable while
                    // this loop runs.
                    for (int i = m_RootObjectH.transform.childCount - 1; i >= 0; i--)
                    {
                        item = m_RootObjectH.transform.GetChild(i).GetComponent<UIMailPageItemForVertical>();
                        if (item.GetMailId() == data.body.mailId)
                        {
                            Object.Destroy(m_RootObjectH.transform.GetChild(i).gameObject);
                        }

                        item = m_RootObjectV.transform.GetChild(i).GetComponent<UIMailPageItemForVertical>();
                        if (item.GetMailId() == data.body.mailId)
                        {
                            Object.Destroy(m_RootObjectV.transform.GetChild(i).gameObject);
                            break;
                        }
                    }

                    // After a delete, a tip page shows the localized delete-success text.
                    string str = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_BANK_READ_DELETE_OK);
                    GameObject obj = PageManager.OpenPage(PageManager.TipsPagePath(), false);
                    if (obj != null)
                    {
                        UITipsPage item1 = obj.GetComponent<UITipsPage>();
                        if (item1 != null)
                        {
                            item1.ShowTips(str, 1f);
                        }
                    }
                }
            }
            else
            {
                if (data.body.isRead)
                {
                    GameManager.ShowErrorTips(data.body.errmsg, GameManager.MessageBoxKind.enType_Box, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_BANK_READ_MAIL_FAIL));
                }
                else
                {
                    GameManager.ShowErrorTips(data.body.errmsg, GameManager.MessageBoxKind.enType_Box, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_BANK_READ_DELETE_FAIL));
                }
            }
        }
    }

    /// <summary>
    /// 点击邮件条目时候的处理，具体为界面显示（或者不显示），以及是否发送读取或者删除协议
    /// </summary>
    public void ShowReadPage(ClientProto.MailItem mitem, bool needReadReq)
    {
        // Fills both read panels from mitem. With needReadReq false it only displays the mail;
        // with true it also sends a mark-read request, and the reply hides the red dot on the
        // matching items.
        mNowReadMail = mitem;

        m_ReadPageH.gameObject.SetActive(true);
        m_ReadPageV.gameObject.SetActive(true);

        m_ReadPageTitleH.text = mitem.title;
        m_ReadPageTitleV.text = mitem.title;
        m_ReadPageDateH.text = mitem.date;
        m_ReadPageDateV.text = mitem.date;
        m_ReadPageContentH.text = mitem.information;
        m_ReadPageContentV.text = mitem.information;

        if (needReadReq)
        {
            DoReadMail(mNowReadMail.mailid, true);
        }
    }

    /// <summary>
    /// Hides the panel, sends the delete request for mNowReadMail, and opens a wait popup that
    /// OnReplyReadMail closes.
    /// </summary>
    public void OnDeleteClicked()
    {
        m_ReadPageH.gameObject.SetActive(false);
        m_ReadPageV.gameObject.SetActive(false);
        DoReadMail(mNowReadMail.mailid, false);
        PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);
    }

    /// <summary>
    /// Sets the tab sprites to show the inbox as selected, then re-queries whichever box
    /// mSelectedInbox names.
    /// </summary>
    public void RefreshTabs()
    {
        m_InboxImageH.sprite = mSelectSprite;
        m_InboxImageV.sprite = mSelectSprite;
        m_OutboxImageH.sprite = mUnSelectSprite;
        m_OutboxImageV.sprite = mUnSelectSprite;
        QueryMail(mSelectedInbox);
    }

    private void Start()
    {

    }

    /// <summary>
    /// Destroys every child of both list roots. V is indexed with the H count, so both roots are
    /// expected to hold the same number of items.
    /// </summary>
    private void DestroyOldMails()
    {
        for (int i = m_RootObjectH.transform.childCount - 1; i >= 0; i--)
        {
            Object.Destroy(m_RootObjectH.transform.GetChild(i).gameObject);
            Object.Destroy(m_RootObjectV.transform.GetChild(i).gameObject);
        }
    }

    private void OnReplyQueryMail(JsonEnvelope proto)
    {
        // Closes the wait popup that QueryMail opened before sending.
        PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
        if (proto != null)
        {
            ClientProto.SC_CMD_QUERY_MAILBOX data = proto.Parse<ClientProto.SC_CMD_QUERY_MAILBOX>();
            Debug.LogError("queryMail:" + data.body.mailList.Length);
            GameObject obj = null;
            // Each mail gets one H item and one V item, added in the same order under each root.
            // The paired index walks in OnReplyReadMail and DestroyOldMails depend on this
            // ordering. An empty mailList leaves both lists empty, and the reply's isInBox is
            // passed to every item.
            for (int i = 0; i < data.body.mailList.Length; i++)
            {
                obj = Object.Instantiate(m_MailItemPrefabH);
                obj.SetActive(true);
                obj.transform.SetParent(m_RootObjectH.transform);
                obj.transform.localScale = new Vector3(1f, 1f, 1f);
                obj.transform.localPosition = Vector3.zero;
                obj.GetComponent<UIMailPageItemForVertical>().BindMail(data.body.mailList[i], this, data.body.isInBox);

                obj = Object.Instantiate(m_MailItemPrefabV);
                obj.SetActive(true);
                obj.transform.SetParent(m_RootObjectV.transform);
                obj.transform.localScale = new Vector3(1f, 1f, 1f);
                obj.transform.localPosition = Vector3.zero;
                // Only the V item has its local rotation reset. Both items get unit scale and zero
                // position after being parented.
                obj.transform.localRotation = Quaternion.Euler(Vector3.zero);
                obj.GetComponent<UIMailPageItemForVertical>().BindMail(data.body.mailList[i], this, data.body.isInBox);
            }
        }
    }

    private void OnSendMail(JsonEnvelope proto)
    {
        Debug.LogError("sendMail");
        PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
        if (proto != null)
        {
            ClientProto.SC_CMD_SEND_MAIL data = proto.Parse<ClientProto.SC_CMD_SEND_MAIL>();
            // On success, closes the compose page, shows a tip, and refreshes the current box. On
            // failure, shows the server's errmsg with an empty string as the third argument.
            if (true == data.body.result)
            {
                PageManager.ClosePopupByKey(PageManager.SendMailPagePath());
                string str = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_BANK_SEND_MAIL_OK);
                GameObject obj = PageManager.OpenPage(PageManager.TipsPagePath(), false);
                if (obj != null)
                {
                    UITipsPage item = obj.GetComponent<UITipsPage>();
                    if (item != null)
                    {
                        item.ShowTips(str, 1f);
                    }
                }
                //刷新一下
                QueryMail(mSelectedInbox);
            }
            else
            {
                GameManager.ShowErrorTips(data.body.errmsg, GameManager.MessageBoxKind.enType_Box, string.Empty);
            }
        }
    }

    /// <summary>
    /// Opens the wait popup, sends the query for the inbox or outbox, and clears the current lists
    /// straight away. The new items are built only when OnReplyQueryMail runs.
    /// </summary>
    private void QueryMail(bool isInBox)
    {
        PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);
        ClientProto.CS_CMD_QUERY_MAILBOX query = new ClientProto.CS_CMD_QUERY_MAILBOX();
        query.cmd = 39;
        query.body = new ClientProto.CS_CMD_QUERY_MAILBOX_body();
        query.body.isInBox = isInBox;
        string str = JsonUtility.ToJson(query);
        SocketManager.SendRaw(str, false);
        DestroyOldMails();
    }

    /// <summary>
    /// 返回关闭按钮
    /// </summary>
    private void DoBackButton()
    {
        Debug.Log("关闭邮件");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.COMPLETE_VIEW_CLOSEUP);
        // Closes this mail page through PageManager, using its path as the key.
        PageManager.ClosePopupByKey(PageManager.MailPagePath());
       
    }

    /// <summary>
    /// Mirrors DoSelectInboxButton for the outbox.
    /// </summary>
    private void DoSelectOutboxButton()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.COMPLETE_TAB_SWITCH);
        Debug.Log("发信箱");
        mSelectedInbox = false;
        m_InboxImageH.sprite = mUnSelectSprite;
        m_InboxImageV.sprite = mUnSelectSprite;
        m_OutboxImageH.sprite = mSelectSprite;
        m_OutboxImageV.sprite = mSelectSprite;
        QueryMail(mSelectedInbox);
    }

    void OnDisable()
    {
        // Removes the three reply handlers and every button listener added in OnEnable, so a
        // disabled page neither reacts to clicks nor rebuilds its lists from replies.
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_MAILBOX, new SocketManager.MessageHandler(OnReplyQueryMail));
        SocketManager.ClearHandlerById(CommandCodes.CMD_READ_MAIL, new SocketManager.MessageHandler(OnReplyReadMail));
        SocketManager.ClearHandlerById(CommandCodes.CMD_SEND_MAIL, new SocketManager.MessageHandler(OnSendMail));

        m_BackButtonH.onClick.RemoveListener(DoBackButton);
        m_BackButtonV.onClick.RemoveListener(DoBackButton);
        m_InboxButtonH.onClick.RemoveListener(DoSelectInboxButton);
        m_InboxButtonV.onClick.RemoveListener(DoSelectInboxButton);
        m_OutboxButtonH.onClick.RemoveListener(DoSelectOutboxButton);
        m_OutboxButtonV.onClick.RemoveListener(DoSelectOutboxButton);
        m_SendButtonH.onClick.RemoveListener(DoSendButton);
        m_SendButtonV.onClick.RemoveListener(DoSendButton);
        m_ReadPageCloseBtnH.onClick.RemoveListener(OnReadPageCloseClicked);
        m_ReadPageCloseBtnV.onClick.RemoveListener(OnReadPageCloseClicked);
        m_ReadPageDeleteBtnH.onClick.RemoveListener(OnDeleteClicked);
        m_ReadPageDeleteBtnV.onClick.RemoveListener(OnDeleteClicked);
        m_ReadPageReplyBtnH.onClick.RemoveListener(OnReplyClicked);
        m_ReadPageReplyBtnV.onClick.RemoveListener(OnReplyClicked);
    }

    public void OnReadPageCloseClicked()
    {
        m_ReadPageH.gameObject.SetActive(false);
        m_ReadPageV.gameObject.SetActive(false);
    }


    void OnEnable()
    {
        // Registration runs on every enable and OnDisable undoes it, so handlers and listeners are
        // not stacked across enable cycles.
        SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_MAILBOX, new SocketManager.MessageHandler(OnReplyQueryMail));
        SocketManager.RegisterIdHandler(CommandCodes.CMD_READ_MAIL, new SocketManager.MessageHandler(OnReplyReadMail));
        SocketManager.RegisterIdHandler(CommandCodes.CMD_SEND_MAIL, new SocketManager.MessageHandler(OnSendMail));

        m_BackButtonH.onClick.AddListener(DoBackButton);
        m_BackButtonV.onClick.AddListener(DoBackButton);
        m_InboxButtonH.onClick.AddListener(DoSelectInboxButton);
        m_InboxButtonV.onClick.AddListener(DoSelectInboxButton);
        m_OutboxButtonH.onClick.AddListener(DoSelectOutboxButton);
        m_OutboxButtonV.onClick.AddListener(DoSelectOutboxButton);
        m_SendButtonH.onClick.AddListener(DoSendButton);
        m_SendButtonV.onClick.AddListener(DoSendButton);
        m_ReadPageCloseBtnH.onClick.AddListener(OnReadPageCloseClicked);
        m_ReadPageCloseBtnV.onClick.AddListener(OnReadPageCloseClicked);
        m_ReadPageDeleteBtnH.onClick.AddListener(OnDeleteClicked);
        m_ReadPageDeleteBtnV.onClick.AddListener(OnDeleteClicked);
        m_ReadPageReplyBtnH.onClick.AddListener(OnReplyClicked);
        m_ReadPageReplyBtnV.onClick.AddListener(OnReplyClicked);
    }

    /// <summary>
    /// Drops the references to buttons, list roots, prefabs, tab images and sprites; the read-panel
    /// fields keep theirs.
    /// </summary>
    void OnDestroy()
    {
        m_BackButtonH = null;
        m_BackButtonV = null;
        m_InboxButtonH = null;
        m_InboxButtonV = null;
        m_OutboxButtonH = null;
        m_OutboxButtonV = null;
        m_SendButtonH = null;
        m_SendButtonV = null;
        m_RootObjectH = null;
        m_RootObjectV = null;
        m_MailItemPrefabH = null;
        m_MailItemPrefabV = null;
        m_InboxImageH = null;
        m_InboxImageV = null;
        m_OutboxImageH = null;
        m_OutboxImageV = null;
        mSelectSprite = null;
        mUnSelectSprite = null;
    }
}
