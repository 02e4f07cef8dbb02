/*
 * Displays one mail row and forwards its clicks. SetMailData, called by UIMailPage when a query
 * reply arrives, stores the mail, the owning page and the inbox flag that the click handlers rely
 * on. Clicking the row opens the owner's read panel, while the delete and read buttons send the
 * shared read command directly with isRead false or true. UIMailPage finds rows through GetMailId,
 * then calls MarkAsRead or destroys them when the server replies.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;

public class UIMailPageItem : MonoBehaviour 
{
    [SerializeField]
    Button mButton;
    [SerializeField]
	Text mContentDesText;
    [SerializeField]
	Text mDateDesText;

    [SerializeField]
    Button mDelButton;
    [SerializeField]
    Button mReadButton;

    [SerializeField]
    Image mRedImage;

    UIMailPage mMailPage;

    MailItem mMail;
    private bool mIsInBox;

    #region UI事件

    void OnItemClick()
    {
        // The owner sends a read request only for inbox mail not yet read; read or outbox mail
        // just opens the panel.
        mMailPage.ShowReadPage(mMail, !mMail.isReaded && mIsInBox);
    }

    void OnReadClick()
    {
        // Sends the read command with isRead true; UIMailPage.OnReadMail closes the wait popup and
        // marks this row read.
        PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);

        CS_CMD_READ_MAIL pBody = new CS_CMD_READ_MAIL();
        pBody.cmd = 40;
        pBody.body = new CS_CMD_READ_MAIL_body();
        pBody.body.isRead = true;
        pBody.body.mailId = mMail.mailid;
        string jsonStr = JsonUtility.ToJson(pBody);
        SocketManager.SendRaw(jsonStr, false);
    }

    void OnDeleteClick()
    {
        PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);

        CS_CMD_READ_MAIL pBody = new CS_CMD_READ_MAIL();
        pBody.cmd = 40;
        pBody.body = new CS_CMD_READ_MAIL_body();
        pBody.body.isRead = false;
        pBody.body.mailId = mMail.mailid;
        string jsonStr = JsonUtility.ToJson(pBody);
        SocketManager.SendRaw(jsonStr, false);
    }

    #endregion

    #region 公共函数

    public void MarkAsRead()
    {
        // Updates the cached flag so a later row click no longer requests a read, and hides the
        // unread marker.
        mMail.isReaded = true;
        mRedImage.gameObject.SetActive(false);
    }

    //获取邮件ID
    public string GetMailId()
    {
        return mMail.mailid;
    }

    //初始化Item
    public void SetMailData(MailItem mail, UIMailPage page, bool isInBox)
    {
        // The read button is hidden on every setup, so on a fresh row only the row itself and the
        // delete button respond.
        mReadButton.gameObject.SetActive(false);

        this.mMail = mail;
        this.mMailPage = page;
        this.mIsInBox = isInBox;

        mContentDesText.text = mail.title;
        mDateDesText.text = mail.date;

        // The unread marker shows only for inbox mail not yet read; outbox rows do not show it.
        if (mail.isReaded || !isInBox)
        {
            mRedImage.gameObject.SetActive(false);
        }
        else
        {
            mRedImage.gameObject.SetActive(true);
        }
    }

    #endregion

    #region 监听函数

    void Start()
    {
        
    }

    void OnEnable()
    {
        mButton.onClick.AddListener(OnItemClick);

        mDelButton.onClick.AddListener(OnDeleteClick);
        mReadButton.onClick.AddListener(OnReadClick);
    }

    void OnDisable()
    {
        mButton.onClick.RemoveListener(OnItemClick);

        mDelButton.onClick.RemoveListener(OnDeleteClick);
        mReadButton.onClick.RemoveListener(OnReadClick);
    }

    void OnDestroy()
    {
        mButton = null;
        mContentDesText = null;
        mDateDesText = null;
        mDelButton = null;
        mReadButton = null;
    }

    #endregion
}
