/*
 * Shows a server-supplied announcement with a confirm button and a fallback close button.
 * RetryAnnouncementLoad registers the response handler, hides both buttons, arms a five-second
 * timer and sends the request. OnRulesNewsReceived fills in the text and reveals a button. Update
 * reveals the close button if the confirm button is still hidden when the timer runs out. Button
 * listeners follow enable and disable, while the socket handler is cleared only on destroy.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIAnnouncementPage : MonoBehaviour 
{
    [SerializeField] private Button mCloseButton;    //公告页面关闭按钮
    [SerializeField] private Button mYesButton;      //确认按钮
    [SerializeField] private Text mContentText;      //主要显示公告内容

    /// <summary>
    /// Deadline, in Time.time seconds, for revealing the close button; any value at or below zero
    /// means the timer is idle, and -1 is the idle value used.
    /// </summary>
    float showCloseButtonTime = -1f;

    void Update()
    {
        if (showCloseButtonTime > 0)
        {
            // For example, a retry at Time.time 12 sets the deadline to 17; after that, if the
            // confirm button is still hidden, the close button appears and the timer is reset to
            // -1 so this runs only once.
            if (mYesButton.gameObject.activeSelf == false && Time.time > showCloseButtonTime)
            {
                mCloseButton.gameObject.SetActive(true);
                showCloseButtonTime = -1;
            }
        }
    }

    void OnDisable()
    {
        mYesButton.onClick.RemoveListener(OnYesButtonClicked);
        mCloseButton.onClick.RemoveListener(OnCloseButtonClicked);
    }

    /// <summary>
    /// Listeners are added here and removed in OnDisable so that repeated enabling does not stack
    /// duplicate handlers on either button.
    /// </summary>
    void OnEnable()
    {
        mYesButton.onClick.AddListener(OnYesButtonClicked);
        mCloseButton.onClick.AddListener(OnCloseButtonClicked);
    }

    void OnDestroy ()
    {
        // The handler is registered on each RetryAnnouncementLoad call but removed only here, so
        // responses keep reaching this page for as long as it exists.
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_RULES_NEWS, new SocketManager.MessageHandler(OnRulesNewsReceived));

        mYesButton = null;
        mCloseButton = null;
        mContentText = null;
    }

    public void RetryAnnouncementLoad(string key)
    {
        SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_RULES_NEWS, new SocketManager.MessageHandler(OnRulesNewsReceived));
        mCloseButton.gameObject.SetActive(false);
        mYesButton.gameObject.SetActive(false);
        // Gives the server five seconds; if no successful announcement arrives by then, Update
        // reveals the close button so the page can still be dismissed.
        showCloseButtonTime = Time.time + 5f;
        SendRulesNewsRequest();
    }

    public void SendRulesNewsRequest()
    {
        // The wait page opened here is closed in OnRulesNewsReceived once a response arrives.
        PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);
        ClientProto.CS_CMD_RULES_NEWS buf = new ClientProto.CS_CMD_RULES_NEWS();
        buf.cmd = 66;
        buf.body = new ClientProto.CS_CMD_RULES_NEWS_body();
        buf.body.isRules = true;
        string strJson = JsonUtility.ToJson(buf);
        SocketManager.SendRaw(strJson, false);
    }

    void OnYesButtonClicked()
    {
        Debug.Log("关闭公告");
        SoundManager soundManager = LMMonoSingleton<SoundManager>.GetInstance();
        soundManager.PlaySound(SoundIds4.MENU_CLICK_SIGN_CONFIRM);

        PageManager.ClosePopupByKey(PageManager.AnnouncementPagePrefab);
        PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);

        // A stored room-enter body sends the player straight into the game state; otherwise they
        // go back to home, with the wait page already open in both cases.
        if (LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody() != null)
        {
            StateManager.SwitchState("CStateGame", false);
        }
        else
        {
            //显示登录界面
            LMMonoSingleton<LoginManager>.GetInstance().ReturnToHome();
        }
    }

    void OnCloseButtonClicked()
    {
        Debug.Log("关闭公告");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.MENU_CLICK_SIGN_CONFIRM);
        PageManager.ClosePopupByKey(PageManager.AnnouncementPagePrefab);
    }

    public void OnRulesNewsReceived(JsonEnvelope buf)
    {
        PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);

        if (buf != null)
        {
            ClientProto.SC_CMD_RULES_NEWS scMsg = buf.Parse<ClientProto.SC_CMD_RULES_NEWS>();
            // If the result succeeds but isRules is false, or the envelope is null, no button is
            // shown here and the Update timer is left to reveal the close button.
            if (scMsg.body.result)
            {
                if (scMsg.body.isRules)
                {
                    mContentText.text = scMsg.body.content;
                    mYesButton.gameObject.SetActive(true);
                }
            }
            else
            {
                // A failed result reveals the close button at once, without waiting for the timer.
                mCloseButton.gameObject.SetActive(true);
            }
        }
    }
}
