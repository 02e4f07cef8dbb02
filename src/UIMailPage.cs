/*
 * Runs the mail popup: it lists inbox or outbox mail, shows one mail in a read panel, and sends
 * query, read, delete and send-related requests as JSON over the socket. QueryMail sends a mailbox
 * request and clears the current rows. OnQueryMail then builds one UIMailPageItem per entry, and
 * each row calls back into ShowReadPage. Read and delete share one command, told apart by an
 * isRead flag, and OnReadMail either marks the matching row read or destroys it. Two pieces of
 * state are shared across handlers: mSelectedInbox, the current tab, and mNowReadMail, the mail in
 * the read panel.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;

public class UIMailPage : MonoBehaviour 
{
    #region UI字段
    [SerializeField]
    Button mBackButton;
    [SerializeField]
    Button mInboxButton;
    [SerializeField]
    Button mOutboxButton;
    [SerializeField]
    Button mSendButton;

    [SerializeField]
    GameObject mRootObject;

    [SerializeField]
    GameObject mMailItemPrefab;

    [SerializeField]
    Image mInboxImage;
    [SerializeField]
    Image mOutboxImage;

    [SerializeField]
    Sprite mSelectSprite;
    [SerializeField]
    Sprite mUnSelectSprite;

    [SerializeField]
    GameObject mReadPage;

    [SerializeField]
    Text mReadPageTitle;

    [SerializeField]
    Text mReadPageDate;

    [SerializeField]
    Text mReadPageContent;

    [SerializeField]
    Button mReadPageDeleteBtn;
    [SerializeField]
    Button mReadPageReplyBtn;
    [SerializeField]
    Button mReadPageCloseBtn;
    #endregion
    
    #region 成员变量
	/// <summary>
	/// Which tab is shown. It starts on the inbox and is passed to every mail query, including the
	/// reload after a successful send, so the list reloads on the same tab.
	/// </summary>
	private bool mSelectedInbox = true;
    /// <summary>
    /// Mail currently shown in the read panel, set by ShowReadPage. OnDeleteMailClicked reads its
    /// id, so the panel must have been opened through ShowReadPage first.
    /// </summary>
    private MailItem mNowReadMail;
    #endregion

    #region UI事件

    /// <summary>
    /// Sets the flag before querying so the request and later reloads agree, swaps the two tab
    /// sprites, and reloads the list.
    /// </summary>
    private void OnInBoxClick()
    {
        Debug.Log("收信箱");

        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.COMPLETE_TAB_SWITCH);

        mSelectedInbox = true;

        mInboxImage.sprite = mSelectSprite;
        mOutboxImage.sprite = mUnSelectSprite;

        QueryMail(mSelectedInbox);
    }

    private void OnOutBoxClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.COMPLETE_TAB_SWITCH);

        Debug.Log("发信箱");

        mSelectedInbox = false;
        mInboxImage.sprite = mUnSelectSprite;
        mOutboxImage.sprite = mSelectSprite;

        QueryMail(mSelectedInbox);
    }

    private void OnExit()
    {
        Debug.Log("关闭邮件");

        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.COMPLETE_VIEW_CLOSEUP);

        PageManager.ClosePopupByKey(PageManager.MailPagePath());
    }

    /// <summary>
    /// Opens the send page with an empty recipient. The returned object and its UISendMailPage
    /// component are both null-checked, so a missing page or component is skipped.
    /// </summary>
    private void OnSendClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.COMPLETE_TAB_SWITCH);

        Debug.Log("发送");

        GameObject UI = PageManager.OpenPage(PageManager.SendMailPagePath(), false);
        if (UI != null)
        {
            UISendMailPage pageView = UI.GetComponent<UISendMailPage>();
            if (pageView != null)
            {
                pageView.SetCurrRecipient(string.Empty);
            }
        }
    }

    #endregion

    #region 公共函数

    /// <summary>
    /// Resets the sprites to the inbox look, then queries whichever tab mSelectedInbox currently
    /// holds.
    /// </summary>
    public void RefreshTabs()
    {
        mInboxImage.sprite = mSelectSprite;
        mOutboxImage.sprite = mUnSelectSprite;

        QueryMail(mSelectedInbox);
    }

    public void OnReadPageClosed()
    {
        mReadPage.gameObject.SetActive(false);
    }

    /// <summary>
    /// Reply hides the read panel and then opens the same blank send page as the Send button.
    /// </summary>
    public void OnReplyClicked()
    {
        mReadPage.gameObject.SetActive(false);
        OnSendClick();
    }

    /// <summary>
    /// Deletion reuses the read command with isRead false. OnReadMail treats that reply as a
    /// delete: it removes the row, shows a tip and closes the wait popup opened here.
    /// </summary>
    public void OnDeleteMailClicked()
    {
        mReadPage.gameObject.SetActive(false);
        ReadMail(mNowReadMail.mailid, false);
        PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);
    }

    #endregion

    #region 监听函数

    void Start()
    {

    }

    /// <summary>
    /// Socket handlers and button listeners are attached here and detached in OnDisable with the
    /// same delegates. Re-enabling the page therefore does not stack duplicate callbacks, and
    /// replies are handled only while the page is enabled.
    /// </summary>
    void OnEnable()
    {
        SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_MAILBOX, OnQueryMail);
        SocketManager.RegisterIdHandler(CommandCodes.CMD_READ_MAIL, OnReadMail);
        SocketManager.RegisterIdHandler(CommandCodes.CMD_SEND_MAIL, OnSendMail);

        mBackButton.onClick.AddListener(OnExit);
        mInboxButton.onClick.AddListener(OnInBoxClick);
        mOutboxButton.onClick.AddListener(OnOutBoxClick);
        mSendButton.onClick.AddListener(OnSendClick);

        mReadPageCloseBtn.onClick.AddListener(OnReadPageClosed);
        mReadPageDeleteBtn.onClick.AddListener(OnDeleteMailClicked);
        mReadPageReplyBtn.onClick.AddListener(OnReplyClicked);
    }

	//收信箱/发信箱邮箱
	void OnQueryMail(JsonEnvelope msg)
    {
        // Every reply closes the wait popup first, even a null message, so the popup opened by
        // QueryMail is taken down.
        PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);

        if (msg != null)
        {
            SC_CMD_QUERY_MAILBOX pBody = msg.Parse<SC_CMD_QUERY_MAILBOX>();
            Debug.LogError("queryMail:" + pBody.body.mailList.Length);
            GameObject item = null;
            // Creates one row per entry under mRootObject at unit scale and zero local position.
            // The reply's isInBox flag, not mSelectedInbox, decides how each row shows its unread
            // marker. Rows are only added here, so clearing depends on DeleteListItem in
            // QueryMail.
            for (int i = 0; i < pBody.body.mailList.Length; i++)
            {
                item = Instantiate(mMailItemPrefab) as GameObject;

                item.SetActive(true);
                item.transform.SetParent(mRootObject.transform);
                item.transform.localScale = new Vector3(1, 1, 1);
                item.transform.localPosition = Vector3.zero;

                item.GetComponent<UIMailPageItem>().SetMailData(pBody.body.mailList[i], this, pBody.body.isInBox);
            }
        }
    }

    //读取邮件
    void OnReadMail(JsonEnvelope msg)
    {
        PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);

        if (msg != null)
        {
            SC_CMD_READ_MAIL pBody = msg.Parse<SC_CMD_READ_MAIL>();

            // The reply echoes the request's isRead flag and mail id. When result is true, isRead
            // true means a read succeeded and isRead false means a delete succeeded.
            if (pBody.body.result)
            {
                if (pBody.body.isRead)
                {
                    UIMailPageItem itemTemp = null;
                    // Searches rows from last to first and stops at the first whose id matches; if
                    // none matches, nothing changes.
                    for (int i = this.mRootObject.transform.childCount - 1; i >= 0; i--)
                    {
                        itemTemp = this.mRootObject.transform.GetChild(i).GetComponent<UIMailPageItem>();

                        if (itemTemp.GetMailId() == pBody.body.mailId)
                        {
                            itemTemp.MarkAsRead();
                            break;
                        }
                    }
                }
                else
                {
                    UIMailPageItem itemTemp = null;
                    for (int i = this.mRootObject.transform.childCount - 1; i >= 0; i--)
                    {
                        itemTemp = this.mRootObject.transform.GetChild(i).GetComponent<UIMailPageItem>();

                        if (itemTemp.GetMailId() == pBody.body.mailId)
                        {
                            Destroy(this.mRootObject.transform.GetChild(i).gameObject);
                            break;
                        }
                    }
                    // After a delete, the localized tip text is passed with 1.0f to the tips page.
                    // Both the page and its component are null-checked.
                    string content = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_BANK_READ_DELETE_OK);
						
                    GameObject UI = PageManager.OpenPage(PageManager.TipsPagePath(), false);
				    if (UI != null)
				    {
					    UITipsPage pageView = UI.GetComponent<UITipsPage>();
					    if (pageView != null)
					    {
						    pageView.ShowTips(content, 1.0f);
					    }
                    }
                }
            }
            else
            {
                // On failure the server's errmsg is shown in a message box, along with a localized
                // text that depends on whether the request was a read or a delete.
                if (pBody.body.isRead)
                {
                    GameManager.ShowErrorTips(pBody.body.errmsg, GameManager.MessageBoxKind.enType_Box, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_BANK_READ_MAIL_FAIL));
                }
                else
                {
                    GameManager.ShowErrorTips(pBody.body.errmsg, GameManager.MessageBoxKind.enType_Box, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_BANK_READ_DELETE_FAIL));
                }
            }
        }
    }

    //发送邮件
    void OnSendMail(JsonEnvelope msg)
    {
        Debug.LogError("sendMail");
        PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);

        if (msg != null)
        {
            SC_CMD_SEND_MAIL pBody = msg.Parse<SC_CMD_SEND_MAIL>();

            // A successful send closes the send page, shows a localized tip and re-queries the
            // current tab. A failure shows errmsg with an empty extra text.
            if (pBody.body.result)
            {
                PageManager.ClosePopupByKey(PageManager.SendMailPagePath());

                string content = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_BANK_SEND_MAIL_OK);
                GameObject UI = PageManager.OpenPage(PageManager.TipsPagePath(), false);
                if (UI != null)
                {
                    UITipsPage pageView = UI.GetComponent<UITipsPage>();
                    if (pageView != null)
                    {
                        pageView.ShowTips(content, 1.0f);
                    }
                }

                QueryMail(mSelectedInbox);
            }
            else
            {
                GameManager.ShowErrorTips(pBody.body.errmsg, GameManager.MessageBoxKind.enType_Box, string.Empty);
            }
        }
    }

    //删除指定邮箱列表
    void DeleteListItem()
    {
        // Walks children from last to first and destroys each one, which empties the list
        // container.
        for (int i = this.mRootObject.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(this.mRootObject.transform.GetChild(i).gameObject);
        }
    }
    #endregion

    #region 客户端请求发送

    //从服务器读取邮箱
    private void QueryMail(bool inBox)
    {
        // Opens the wait popup, sends the query as JSON, then clears the current rows. OnQueryMail
        // later closes the popup and fills in the new rows.
        PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);

        CS_CMD_QUERY_MAILBOX pBody = new CS_CMD_QUERY_MAILBOX();
        pBody.cmd = 39;
        pBody.body = new CS_CMD_QUERY_MAILBOX_body();
        pBody.body.isInBox = inBox;
        string jsonStr = JsonUtility.ToJson(pBody);
        SocketManager.SendRaw(jsonStr, false);
        
        DeleteListItem();
    }

    //读取邮件
    public void ShowReadPage(MailItem mail, bool isRead)
    {
        // Called by a row: fills the read panel and stores the mail for a later delete. A read
        // request is sent only when isRead is true; unlike the row buttons, no wait popup is
        // opened on this path.
        mNowReadMail = mail;
        mReadPage.gameObject.SetActive(true);

        mReadPageTitle.text = mail.title;
        mReadPageDate.text = mail.date;
        mReadPageContent.text = mail.information;
        
        if (isRead)
        {
            ReadMail(mNowReadMail.mailid, true);
        }
    }

    /// <summary>
    /// Builds the shared read/delete request: isRead true asks to mark the mail read, false asks to
    /// delete it. OnReadMail handles both replies.
    /// </summary>
    private void ReadMail(string mailId, bool isRead)
    {
        CS_CMD_READ_MAIL pBody = new CS_CMD_READ_MAIL();
        pBody.cmd = 40;
        pBody.body = new CS_CMD_READ_MAIL_body();
        pBody.body.isRead = isRead;
        pBody.body.mailId = mailId;
        string jsonStr = JsonUtility.ToJson(pBody);
        SocketManager.SendRaw(jsonStr, false);
    }

    #endregion

    private void OnDisable()
    {
        // Mirrors OnEnable with the same method groups, so each registration made there is
        // removed.
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_MAILBOX, OnQueryMail);
        SocketManager.ClearHandlerById(CommandCodes.CMD_READ_MAIL, OnReadMail);
        SocketManager.ClearHandlerById(CommandCodes.CMD_SEND_MAIL, OnSendMail);

        mBackButton.onClick.RemoveListener(OnExit);
        mInboxButton.onClick.RemoveListener(OnInBoxClick);
        mOutboxButton.onClick.RemoveListener(OnOutBoxClick);
        mSendButton.onClick.RemoveListener(OnSendClick);

        mReadPageCloseBtn.onClick.RemoveListener(OnReadPageClosed);
        mReadPageDeleteBtn.onClick.RemoveListener(OnDeleteMailClicked);
        mReadPageReplyBtn.onClick.RemoveListener(OnReplyClicked);
    }

    void OnDestroy()
    {
        // Drops the references to the serialized buttons, objects, images and sprites; the read
        // panel fields are left as they are.
        mBackButton = null;
        mInboxButton = null;
        mOutboxButton = null;
        mSendButton = null;

        mRootObject = null;
        mMailItemPrefab = null;

        mInboxImage = null;
        mOutboxImage = null;

        mSelectSprite = null;
        mUnSelectSprite = null;
    }
}
