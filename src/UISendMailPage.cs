using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mail compose popup, opened by the mailbox's send and reply buttons. Send hands the title and
/// text to LobbyManager.SendMail; the mailbox page answers the reply (it closes this page on
/// success and shows the error otherwise), so a failed send keeps what was typed.
/// </summary>
public class UISendMailPage : MonoBehaviour
{
    [SerializeField]
    private Button mSendButton;
    [SerializeField]
    private Button mBackButton;
    [SerializeField]
    private InputField mTitleInputField;
    [SerializeField]
    private InputField mContentInputField;
    [SerializeField]
    private Text mRecipientText;

    private string mCurrRecipient = string.Empty;

    /// <summary>
    /// The mail goes to the service (the request names no addressee); the recipient is only shown.
    /// </summary>
    public void SetCurrRecipient(string recipient)
    {
        mCurrRecipient = recipient ?? string.Empty;
        mRecipientText.text = mCurrRecipient;
    }

    private void OnEnable()
    {
        mSendButton.onClick.AddListener(OnSendClick);
        mBackButton.onClick.AddListener(OnBackClick);
    }

    private void OnDisable()
    {
        mSendButton.onClick.RemoveListener(OnSendClick);
        mBackButton.onClick.RemoveListener(OnBackClick);
    }

    private void OnSendClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.COMPLETE_TAB_SWITCH);
        LMMonoSingleton<LobbyManager>.GetInstance().SendMail(mTitleInputField.text, mContentInputField.text);
    }

    private void OnBackClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.COMPLETE_VIEW_CLOSEUP);
        PageManager.ClosePopupByKey(PageManager.SendMailPagePath());
    }
}
