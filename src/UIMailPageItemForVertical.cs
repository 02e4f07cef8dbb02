/*
 * Shows one mail row in a vertical mail list. A bind call stores the mail, the owning page and
 * whether the mail is in the inbox, fills in the title and date, and shows the red dot only for
 * unread inbox mail. Button listeners are added in OnEnable and removed in OnDisable. Clicking the
 * row passes the mail to the page's read view. The delete and read buttons open a wait page and
 * send a JSON read-mail request over the socket. A bind call must come before any click, since
 * every handler reads the stored mail.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMailPageItemForVertical : MonoBehaviour
{
    [SerializeField]
    private Button mButton;
    [SerializeField]
    private Text mContentDesText;
    [SerializeField]
    private Text mDateDesText;
    [SerializeField]
    private Button mDelButton;
    [SerializeField]
    private Button mReadButton;
    [SerializeField]
    private Image mRedImage;
    private UIMailPageForVertical mMailPage;
    private ClientProto.MailItem mMail;
    /// <summary>
    /// Only when true can an unread mail show the red dot or be passed to the read view as newly
    /// read.
    /// </summary>
    private bool mIsInBox;

    /// <summary>
    /// Updates only the local flag and dot; no request is sent to the server.
    /// </summary>
    public void MarkAsRead()
    {
        mMail.isReaded = true;
        mRedImage.gameObject.SetActive(false);
    }

    public string GetMailId()
    {
        return mMail.mailid;
    }

    private void OnDisable()
    {
        mButton.onClick.RemoveListener(OnItemClicked);
        mDelButton.onClick.RemoveListener(OnDeleteClicked);
        mReadButton.onClick.RemoveListener(OnReadClicked);
    }

    /// <summary>
    /// Must run before any click handler, since they read mMail and OnItemClicked also uses
    /// mMailPage. For example, an unread mail bound with isInBox false shows no dot.
    /// </summary>
    public void BindMail(ClientProto.MailItem mail, UIMailPageForVertical page, bool isInBox)
    {
        mReadButton.gameObject.SetActive(false);
        mMail = mail;
        mMailPage = page;
        mIsInBox = isInBox;
        mContentDesText.text = mail.title;
        mDateDesText.text = mail.date;

        if (!mail.isReaded && isInBox)
        {
            mRedImage.gameObject.SetActive(true);
        }
        else
        {
            mRedImage.gameObject.SetActive(false);
        }
    }

    public void SetReadAndHideRedDot()
    {
        mMail.isReaded = true;
        mRedImage.gameObject.SetActive(false);
    }

    private void Start()
    {

    }

    private void OnItemClicked()
    {
        // The second argument is true only for unread inbox mail: isReaded false with mIsInBox
        // true gives true, and a read or non-inbox mail gives false.
        mMailPage.ShowReadPage(mMail, !mMail.isReaded && mIsInBox);
    }

    /// <summary>
    /// Paired with OnDisable, so that enabling the row again does not add a second listener to each
    /// button.
    /// </summary>
    private void OnEnable()
    {
        mButton.onClick.AddListener(OnItemClicked);
        mDelButton.onClick.AddListener(OnDeleteClicked);
        mReadButton.onClick.AddListener(OnReadClicked);
    }

    private void OnDeleteClicked()
    {
        PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);
        ClientProto.CS_CMD_READ_MAIL cS_CMD_READ_MAIL = new ClientProto.CS_CMD_READ_MAIL();
        cS_CMD_READ_MAIL.cmd = 40;
        cS_CMD_READ_MAIL.body = new ClientProto.CS_CMD_READ_MAIL_body();
        // Setting isRead to false in this request type is what separates a delete from the read
        // request sent by OnReadClicked.
        cS_CMD_READ_MAIL.body.isRead = false;
        cS_CMD_READ_MAIL.body.mailId = mMail.mailid;
        string msg = JsonUtility.ToJson(cS_CMD_READ_MAIL);
        SocketManager.SendRaw(msg, false);
    }

    public string GetMailIdentifier()
    {
        return mMail.mailid;
    }

    /// <summary>
    /// Does the same binding as BindMail.
    /// </summary>
    public void BindMailItem(ClientProto.MailItem mail, UIMailPageForVertical page, bool isInBox)
    {
        mReadButton.gameObject.SetActive(false);
        mMail = mail;
        mMailPage = page;
        mIsInBox = isInBox;
        mContentDesText.text = mail.title;
        mDateDesText.text = mail.date;

        if (!mail.isReaded && isInBox)
        {
            mRedImage.gameObject.SetActive(true);
        }
        else
        {
            mRedImage.gameObject.SetActive(false);
        }
    }

    private void OnReadClicked()
    {
        PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);
        ClientProto.CS_CMD_READ_MAIL cS_CMD_READ_MAIL = new ClientProto.CS_CMD_READ_MAIL();
        cS_CMD_READ_MAIL.cmd = 40;
        cS_CMD_READ_MAIL.body = new ClientProto.CS_CMD_READ_MAIL_body();
        // Apart from this flag, the request is built the same way as the delete request.
        cS_CMD_READ_MAIL.body.isRead = true;
        cS_CMD_READ_MAIL.body.mailId = mMail.mailid;
        string msg = JsonUtility.ToJson(cS_CMD_READ_MAIL);
        SocketManager.SendRaw(msg, false);
    }

    private void OnDestroy()
    {
        mButton = null;
        mContentDesText = null;
        mDateDesText = null;
        mDelButton = null;
        mReadButton = null;
    }
}
