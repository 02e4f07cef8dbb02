using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The login page: account and password fields, filled from the account LoginManager saved; the login
/// button logs in through LoginManager.RequestLogin. Register fills the fields and logs in the new account.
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

    public static UILoginPage GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
        SetAccount(PlayerPrefs.GetString(PlayerPrefKeys.LoginUsernameKey, string.Empty), PlayerPrefs.GetString(PlayerPrefKeys.LoginPasswordKey, string.Empty));
        mLoginButton.onClick.AddListener(Login);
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
}
