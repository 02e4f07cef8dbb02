using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The login page: account and password fields, filled from the account LoginManager saved; the login
/// button logs in through LoginManager.RequestLogin; the register button opens the register page, and register
/// fills the fields and logs in the new account. The reason the player was sent back to login is shown on arrival.
/// </summary>
public class UILoginPage : MonoBehaviour
{
    private static UILoginPage instance;

    [SerializeField]
    private InputField mAccountInput;
    [SerializeField]
    private InputField mPasswordInput;
    [SerializeField]
    private Button mLoginButton;
    [SerializeField]
    private Button mRegisterButton;

    public static UILoginPage GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
        SetAccount(PlayerPrefs.GetString(PlayerPrefKeys.LoginUsernameKey, string.Empty), PlayerPrefs.GetString(PlayerPrefKeys.LoginPasswordKey, string.Empty));
        mLoginButton.onClick.AddListener(Login);
        mRegisterButton.onClick.AddListener(OpenRegisterPage);
    }

    void Start()
    {
        LoginManager loginManager = LMMonoSingleton<LoginManager>.GetInstance();
        if (!string.IsNullOrEmpty(loginManager.mBackLoginReason))
        {
            GameManager.ShowErrorTips(loginManager.mBackLoginReason, GameManager.MessageBoxKind.enType_Box, string.Empty);
            loginManager.mBackLoginReason = string.Empty;
        }
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public void SetAccount(string account, string password)
    {
        mAccountInput.text = account;
        mPasswordInput.text = password;
    }

    public void Login()
    {
        LMMonoSingleton<LoginManager>.GetInstance().RequestLogin(mAccountInput.text, mPasswordInput.text);
    }

    private void OpenRegisterPage()
    {
        PageManager.OpenPage(PageManager.RegisterPagePrefab, false).GetComponent<UIRegisterPage>().OpenPage(null);
    }
}
