using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Message box popup, opened by PageManager from PageManager.MessageBoxPagePath(): a title, a
/// message, an OK button and, for enMessageBoxType_OK_CACNEL only, a cancel button. A press hands
/// the button to the callback, which closes the page (callers do it with
/// PageManager.ClosePopupByKey). Without a callback the page closes itself, except a box of type
/// enMessageBoxType_OK_NO_CLOSE, which stays until something else closes it.
/// </summary>
public class UIMessageBoxPage : MonoBehaviour
{
    [SerializeField]
    private Text mTitleText;

    [SerializeField]
    private Text mMessageText;

    [SerializeField]
    private Button mOkButton;

    [SerializeField]
    private Button mCancelButton;

    private MessageBoxType mBoxType = MessageBoxType.enMessageBoxType_OK_CACNEL;
    private MessageBoxCallback mCallback;

    void Awake()
    {
        mOkButton.onClick.AddListener(() => Answer(MessageBoxResult.enButton_OK));
        mCancelButton.onClick.AddListener(() => Answer(MessageBoxResult.enButton_Cancel));
    }

    /// <summary>
    /// Fills the box and keeps the callback for the button press. Calling it again on the same page
    /// replaces the texts and the callback.
    /// </summary>
    public void SetMessageBox(MessageBoxType boxType, string title, string message, MessageBoxCallback callback)
    {
        mBoxType = boxType;
        mCallback = callback;
        mTitleText.text = title;
        mMessageText.text = message;
        // Only the OK/cancel box has a second button; the other types answer with OK alone.
        mCancelButton.gameObject.SetActive(boxType == MessageBoxType.enMessageBoxType_OK_CACNEL);
    }

    private void Answer(MessageBoxResult result)
    {
        if (mCallback != null)
        {
            mCallback(result);
        }
        else if (mBoxType != MessageBoxType.enMessageBoxType_OK_NO_CLOSE)
        {
            PageManager.ClosePopupNamed(gameObject.name);
        }
    }

    private void OnDestroy()
    {
        mCallback = null;
        mTitleText = null;
        mMessageText = null;
        mOkButton = null;
        mCancelButton = null;
    }
}
