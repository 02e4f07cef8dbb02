/*
 * Drives a registration form: it shows a random four-digit code, keeps the user name lowercase,
 * checks the fields in a fixed order and, if they all pass, hands the user name, password, email
 * and phone to LoginManager.RequestRegister. Button listeners are added in OnEnable and removed in
 * OnDisable, so hiding the page through ResetAndHide also detaches them. OpenPage or
 * OpenPageAndGenerateCode should run before a submit, because they set the close callback and the
 * code the user must copy. mValueChangeFrameCount is shared by the lowercase helpers so they
 * ignore the change event raised by their own text rewrite.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRegisterPage : MonoBehaviour
{
    [SerializeField] Button mCreateButton;
    [SerializeField] Button mCancelButton;
    [SerializeField] Button mCloseButton;
    [SerializeField] InputField mUserNameInputField;
    [SerializeField] InputField mEmailInputField;
    [SerializeField] InputField mPasswordInputField;
    [SerializeField] InputField mPhoneInputField;
    [SerializeField] InputField mConfirmPasswordInputField;
    [SerializeField] InputField mEnterTheCodeShowInputField;
    [SerializeField] Text mCodeText;
    /// <summary>
    /// Set by OpenPage and may be null. OnButtonCloseClick and OnButtonCreateClick invoke it after
    /// the form is reset; OnButtonCancelClick does not.
    /// </summary>
    System.Action eventClose;
    /// <summary>
    /// Registers the same three listeners as OnEnable. UnityEvent keeps duplicate registrations, so
    /// calling both would run each handler twice per click.
    /// </summary>
    void BindButtonEvent()
    {
        mCreateButton.onClick.AddListener(CreateUser);
        mCancelButton.onClick.AddListener(OnButtonCancelClick);
        mCloseButton.onClick.AddListener(OnButtonCloseClick);
    }
    /// <summary>
    /// Detaches the three handlers that BindButtonEvent or OnEnable attach.
    /// </summary>
    void ClearAllEvent()
    {
        mCreateButton.onClick.RemoveListener(CreateUser);
        mCancelButton.onClick.RemoveListener(OnButtonCancelClick);
        mCloseButton.onClick.RemoveListener(OnButtonCloseClick);
    }

    /// <summary>
    /// Frame on which a lowercase rewrite last changed the user name; -1 means none yet. For
    /// example, a rewrite on frame 120 stores 120, so the onValueChanged raised by that assignment,
    /// also on frame 120, is ignored.
    /// </summary>
    private int mValueChangeFrameCount = -1;

    /// <summary>
    /// Polls every frame while the user name field is not focused, so text that arrives without
    /// typing still ends up lowercase. While the field is focused, the onValueChanged listener
    /// handles it instead.
    /// </summary>
    void Update()
    {
        if (mUserNameInputField.isFocused == false)
        {
            OnValueChange();
        }
    }

    /// <summary>
    /// Adds the same listener that Start adds; calling it as well would run the handler twice per
    /// change.
    /// </summary>
    void AddValueChangeEvent()
    {
        mUserNameInputField.onValueChanged.AddListener(OnUserNameValueChange);
    }

    void CheckValueChange()
    {
        if (mUserNameInputField.isFocused == false)
        {
            OnValueChange();
        }
    }

    /// <summary>
    /// onValueChanged handler added in Start. The frame guard stops recursion, because the
    /// lowercase rewrite assigns the text, which raises this event again in the same frame.
    /// </summary>
    void OnUserNameValueChange(string str)
    {
        if (Time.frameCount != mValueChangeFrameCount)
        {
            OnValueChange();
        }
    }

    /// <summary>
    /// Resets and hides the form without invoking eventClose.
    /// </summary>
    void OnButtonCancelClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.UIClose);
        ResetAndHide();
    }

    /// <summary>
    /// Opens the alternate message box page and fills it. If the page or its UIMessageBoxPage
    /// component is not found, nothing is shown and the callback never runs.
    /// </summary>
    void DisplayMessageBoxOK(MessageBoxType enMessageBoxType, string szTitle, string szMessage, MessageBoxCallback eventMessageBoxOKCallback)
    {
        var uiMessageBoxPageObj = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
        if (uiMessageBoxPageObj != null)
        {
            var messageBoxPage = uiMessageBoxPageObj.GetComponent<UIMessageBoxPage>();
            if (messageBoxPage != null)
            {
                messageBoxPage.SetMessageBox(enMessageBoxType, szTitle, szMessage, eventMessageBoxOKCallback);
            }
        }
    }

    /// <summary>
    /// Performs the same frame-stamped rewrite as OnValueChange.
    /// </summary>
    void LowerCaseUserName()
    {
        string szInput = mUserNameInputField.text;
        if (szInput.ToLower() != szInput)
        {
            mValueChangeFrameCount = Time.frameCount;
            mUserNameInputField.text = szInput.ToLower();
        }
    }

    void Start()
    {
        mUserNameInputField.onValueChanged.AddListener(OnUserNameValueChange);
    }

    /// <summary>
    /// Resets first, so the form is already cleared and hidden when eventClose runs.
    /// </summary>
    void OnButtonCloseClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.UIClose);
        ResetAndHide();
        if (eventClose != null)
            eventClose();
    }

    /// <summary>
    /// Lowercases the user name in place; for example, "Player1" becomes "player1". A name that is
    /// already lowercase is not assigned, so no change event fires. ToLower() follows the current
    /// culture.
    /// </summary>
    void OnValueChange()
    {
        string szInput = mUserNameInputField.text;
        if (szInput.ToLower() != szInput)
        {
            mValueChangeFrameCount = Time.frameCount;
            mUserNameInputField.text = szInput.ToLower();
        }
    }

    /// <summary>
    /// Closes the message box whatever the result. The form keeps its entries so the user can
    /// correct them.
    /// </summary>
    void OnMessageBoxOKCallback(MessageBoxResult enResult)
    {
        PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
    }

    /// <summary>
    /// Drops the serialized component references when the object is destroyed.
    /// </summary>
    void OnDestroy()
    {
        mCreateButton = null;
        mCancelButton = null;
        mCloseButton = null;
        mUserNameInputField = null;
        mEmailInputField = null;
        mPasswordInputField = null;
        mPhoneInputField = null;
        mConfirmPasswordInputField = null;
        mEnterTheCodeShowInputField = null;
        mCodeText = null;
    }

    /// <summary>
    /// Clears every input but keeps the code shown in mCodeText. Deactivating the object fires
    /// OnDisable, which detaches the button listeners; the popup registered under
    /// RegisterPagePrefab is then closed.
    /// </summary>
    public void ResetAndHide()
    {
        mUserNameInputField.text = string.Empty;
        mEmailInputField.text = string.Empty;
        mPasswordInputField.text = string.Empty;
        mPhoneInputField.text = string.Empty;
        mConfirmPasswordInputField.text = string.Empty;
        mEnterTheCodeShowInputField.text = string.Empty;
        gameObject.SetActive(false);
        PageManager.ClosePopupByKey(PageManager.RegisterPagePrefab);
    }

    /// <summary>
    /// Same frame-guarded lowercase handler as OnUserNameValueChange, with the string parameter
    /// onValueChanged expects.
    /// </summary>
    void OnInputChange(string inputFieldText)
    {
        if (Time.frameCount != mValueChangeFrameCount)
        {
            OnValueChange();
        }
    }

    /// <summary>
    /// Lowercases the name first, so validation and the request both use the final text. The checks
    /// run in order and only the first failure is reported: empty user name, password, email,
    /// phone, confirmation, code; then a password mismatch, a wrong code, and a user name under
    /// five characters. For example, "abcd" with all else valid fails only the length check.
    /// </summary>
    void CreateUser()
    {
        OnValueChange();
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.Beep);

        string szDialog = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_NOTICE_TITLE);
        string szLocalTips = string.Empty;

        if (mUserNameInputField == null || mPasswordInputField == null || mEmailInputField == null ||mPhoneInputField == null||mConfirmPasswordInputField == null || mEnterTheCodeShowInputField == null)
        {
            szLocalTips = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_REGISTER_LOCAL_TIPS_0);
        }
        if (mUserNameInputField.text.Length <= 0)
        {
            szLocalTips = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_REGISTER_LOCAL_TIPS_1);
        }
        else if (mPasswordInputField.text.Length <= 0)
        {
            szLocalTips = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_REGISTER_LOCAL_TIPS_2);
        }
        else if (mEmailInputField.text.Length <= 0)
        {
            szLocalTips = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_REGISTER_LOCAL_TIPS_3);

        }
        else if (mPhoneInputField.text.Length <= 0)
        {
            szLocalTips = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_REGISTER_LOCAL_TIPS_4);
        }
        else if (mConfirmPasswordInputField.text.Length <= 0)
        {
            szLocalTips = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_REGISTER_LOCAL_TIPS_5);
        }
        else if (mEnterTheCodeShowInputField.text.Length <= 0)
        {
            szLocalTips = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_REGISTER_LOCAL_TIPS_6);
        }
        else if (mConfirmPasswordInputField.text != mPasswordInputField.text)
        {
            szLocalTips = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_REGISTER_LOCAL_TIPS_10);
        }
        else if (mEnterTheCodeShowInputField.text.Length > 0 && !mEnterTheCodeShowInputField.text.Equals(mCodeText.text))
        {
            szLocalTips = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_REGISTER_LOCAL_TIPS_8);
        }
        else if (mUserNameInputField.text.Length < 5)
        {
            szLocalTips = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_REGISTER_LOCAL_TIPS_11);
        }

        // Any tip longer than one character counts as a failure: the box is shown and no request
        // is sent. The initial empty string lets registration go ahead.
        if (szLocalTips!=null &&szLocalTips.Length>1)
        {
            DisplayMessageBoxOK(MessageBoxType.enMessageBoxType_OK, szDialog, szLocalTips, OnMessageBoxOKCallback);
            return;
        }


        // Only these four values are sent; the confirmation and the code are checked here and not
        // passed on.
        LMMonoSingleton<LoginManager>.GetInstance().RequestRegister(mUserNameInputField.text,mPasswordInputField.text,  mEmailInputField.text, mPhoneInputField.text);
    }
    /// <summary>
    /// Pairs with OnEnable, so each activation adds exactly one set of button listeners.
    /// </summary>
    void OnDisable()
    {
        mCreateButton.onClick.RemoveListener(CreateUser);
        mCancelButton.onClick.RemoveListener(OnButtonCancelClick);
        mCloseButton.onClick.RemoveListener(OnButtonCloseClick);
    }

    /// <summary>
    /// Same steps as OnButtonCloseClick, including the eventClose call.
    /// </summary>
    void OnButtonCreateClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.UIClose);
        ResetAndHide();
        if (eventClose != null)
            eventClose();

    }
    /// <summary>
    /// Stores the close callback and shows a new code. The int overload of Random.Range excludes
    /// its maximum, so the code runs from 1000 to 9998 and always has four digits. CreateUser
    /// passes only if the user types this exact text.
    /// </summary>
    public void OpenPage(System.Action eventClose)
    {
        this.eventClose = eventClose;
        int _nom = UnityEngine.Random.Range(1000, 9999);
        mCodeText.text = _nom.ToString();
    }

    void ClearReferences()
    {
        mCreateButton = null;
        mCancelButton = null;
        mCloseButton = null;
        mUserNameInputField = null;
        mEmailInputField = null;
        mPasswordInputField = null;
        mPhoneInputField = null;
        mConfirmPasswordInputField = null;
        mEnterTheCodeShowInputField = null;
        mCodeText = null;
    }
    /// <summary>
    /// Same steps as ResetAndHide.
    /// </summary>
    public void ClearFormAndHide()
    {
        mUserNameInputField.text = string.Empty;
        mEmailInputField.text = string.Empty;
        mPasswordInputField.text = string.Empty;
        mPhoneInputField.text = string.Empty;
        mConfirmPasswordInputField.text = string.Empty;
        mEnterTheCodeShowInputField.text = string.Empty;
        gameObject.SetActive(false);
        PageManager.ClosePopupByKey(PageManager.RegisterPagePrefab);
    }

    void DisplayMessageBoxOKFix(MessageBoxType enMessageBoxType, string szTitle, string szMessage, MessageBoxCallback eventMessageBoxOKCallback)
    {
        var uiMessageBoxPageObj = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
        if (uiMessageBoxPageObj != null)
        {
            var messageBoxPage = uiMessageBoxPageObj.GetComponent<UIMessageBoxPage>();
            if (messageBoxPage != null)
            {
                messageBoxPage.SetMessageBox(enMessageBoxType, szTitle, szMessage, eventMessageBoxOKCallback);
            }
        }
    }
    /// <summary>
    /// Same validation and request as CreateUser; failures still go through DisplayMessageBoxOK and
    /// OnMessageBoxOKCallback.
    /// </summary>
    void CreateUserFix()
    {
        OnValueChange();
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.Beep);

        string szDialog = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_NOTICE_TITLE);
        string szLocalTips = string.Empty;

        if (mUserNameInputField == null || mPasswordInputField == null || mEmailInputField == null ||mPhoneInputField == null||mConfirmPasswordInputField == null || mEnterTheCodeShowInputField == null)
        {
            szLocalTips = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_REGISTER_LOCAL_TIPS_0);
        }
        if (mUserNameInputField.text.Length <= 0)
        {
            szLocalTips = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_REGISTER_LOCAL_TIPS_1);
        }
        else if (mPasswordInputField.text.Length <= 0)
        {
            szLocalTips = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_REGISTER_LOCAL_TIPS_2);
        }
        else if (mEmailInputField.text.Length <= 0)
        {
            szLocalTips = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_REGISTER_LOCAL_TIPS_3);

        }
        else if (mPhoneInputField.text.Length <= 0)
        {
            szLocalTips = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_REGISTER_LOCAL_TIPS_4);
        }
        else if (mConfirmPasswordInputField.text.Length <= 0)
        {
            szLocalTips = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_REGISTER_LOCAL_TIPS_5);
        }
        else if (mEnterTheCodeShowInputField.text.Length <= 0)
        {
            szLocalTips = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_REGISTER_LOCAL_TIPS_6);
        }
        else if (mConfirmPasswordInputField.text != mPasswordInputField.text)
        {
            szLocalTips = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_REGISTER_LOCAL_TIPS_10);
        }
        else if (mEnterTheCodeShowInputField.text.Length > 0 && !mEnterTheCodeShowInputField.text.Equals(mCodeText.text))
        {
            szLocalTips = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_REGISTER_LOCAL_TIPS_8);
        }
        else if (mUserNameInputField.text.Length < 5)
        {
            szLocalTips = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_REGISTER_LOCAL_TIPS_11);
        }

        if (szLocalTips!=null &&szLocalTips.Length>1)
        {
            DisplayMessageBoxOK(MessageBoxType.enMessageBoxType_OK, szDialog, szLocalTips, OnMessageBoxOKCallback);
            return;
        }


        LMMonoSingleton<LoginManager>.GetInstance().RequestRegister(mUserNameInputField.text,mPasswordInputField.text,  mEmailInputField.text, mPhoneInputField.text);
    }
    void OnMessageBoxOKCallbackFix(MessageBoxResult enResult)
    {
        PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
    }

    void OnButtonCancelClickFix()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.UIClose);
        ResetAndHide();
    }

    /// <summary>
    /// Runs on every activation, so the listeners come back each time the page is shown again after
    /// ResetAndHide.
    /// </summary>
    void OnEnable()
    {
        mCreateButton.onClick.AddListener(CreateUser);
        mCancelButton.onClick.AddListener(OnButtonCancelClick);
        mCloseButton.onClick.AddListener(OnButtonCloseClick);
    }

    /// <summary>
    /// Same as OpenPage: stores the callback and shows a code from 1000 to 9998.
    /// </summary>
    public void OpenPageAndGenerateCode(System.Action eventClose)
    {
        this.eventClose = eventClose;
        int _nom = UnityEngine.Random.Range(1000, 9999);
        mCodeText.text = _nom.ToString();
    }
}
