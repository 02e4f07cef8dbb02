/*
 * Drives a settings popup with music and sound toggles, a language dropdown, a back button and a
 * logout button. The on/off state of each toggle lives in PlayerPrefs, where a value above zero
 * means that channel is off; each click flips the stored value and swaps the icon between two
 * shared sprites. Choosing a language stores its tag, broadcasts a UI-update event that this page
 * also listens for, and re-renders every localized text in the scene. A refresh method must run
 * each time the page is shown to register that listener, build the dropdown and sync the icons
 * with the stored values.
 */
using FenbeNex;
using UnityEngine;
using UnityEngine.UI;

public class UISettingPage : MonoBehaviour
{
    /// <summary>
    /// One id is used both to register OnEventUpdateUIHandle and, in OnCurValChange, to send the
    /// event, so both sides stay matched.
    /// </summary>
    private const int EVENT_UPDATE_UI = 5;

    [SerializeField]
    private Sprite mOpenSprite;
    [SerializeField]
    private Sprite mCloseSprite;

    [SerializeField]
    private Image mMusicImage;
    [SerializeField]
    private Image mSoundImage;

    [SerializeField]
    private Button mBackButton;

    [SerializeField]
    private Button mMusicButton;
    [SerializeField]
    private Button mSoundButton;

    [SerializeField]
    private Button mLogoutButton;

    [SerializeField]
    private GameObject mSettingItemObj;
    [SerializeField]
    private GameObject mSettingRootObj;
    [SerializeField]
    private UIDropDown mSettingDropdown;

    [SerializeField]
    private Text mTitleText;

    [SerializeField]
    private Text mMusicText;

    [SerializeField]
    private Text mSoundText;

    [SerializeField]
    private Text mLanguageText;

    [SerializeField]
    private Text mLogOutText;
    /// <summary>
    /// 点击音效
    /// </summary>
    private void OnClkSoundButton()
    {
        Debug.Log("音效设置");
        // A stored 1 means sound is off, so this branch turns it back on (writes 0) and shows the
        // open sprite; a missing key reads as 0, so the first click turns sound off.
        int isClose = PlayerPrefs.GetInt(PlayerPrefKeys.SettingSoundKey, 0);
        if (isClose > 0)
        {
            PlayerPrefs.SetInt(PlayerPrefKeys.SettingSoundKey, 0);
            mSoundImage.sprite = mOpenSprite;
        }
        else
        {
            PlayerPrefs.SetInt(PlayerPrefKeys.SettingSoundKey, 1);
            mSoundImage.sprite = mCloseSprite;
        }
        // The click sound plays after the new setting is stored.
        SoundManager.GetInstance().PlaySound(SoundIds4.ButtonClick);
    }
    private void OnEnable()
    {
        // Listeners are added here and removed in OnDisable, so hiding and showing the page again
        // leaves one listener per button.
        this.mBackButton.onClick.AddListener(OnClkBackButton);
        this.mLogoutButton.onClick.AddListener(OnClkLogoutButton);
        this.mMusicButton.onClick.AddListener(OnClkMusicButton);
        this.mSoundButton.onClick.AddListener(OnClkSoundButton);
    }

    private void OnDestroy()
    {
        // The non-creating accessor is checked for null before the listener is removed.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventListener(EVENT_UPDATE_UI, OnEventUpdateUIHandle);
        }
        mOpenSprite = null;
        mCloseSprite = null;

        mMusicImage = null;
        mSoundImage = null;

        mBackButton = null;

        mMusicButton = null;
        mSoundButton = null;

        mLogoutButton = null;

        mSettingItemObj = null;
        mSettingRootObj = null;
        mTitleText = null;

        mMusicText = null;

        mSoundText = null;

        mLanguageText = null;

        mLogOutText = null;
    }
    /// <summary>
    /// Both arguments are ignored; it reloads all five labels from LocManager.
    /// </summary>
    private void OnEventUpdateUIHandle(int aEventId, object nAgrs)
    {
        mTitleText.text = LocManager.GetInstance().GetText(LocKeys.KEY_SETTING_TITLE);
        this.mMusicText.text = LocManager.GetInstance().GetText(LocKeys.KEY_SETTING_MUSIC);

        this.mSoundText.text = LocManager.GetInstance().GetText(LocKeys.KEY_SETTING_SOUND);

        this.mLanguageText.text = LocManager.GetInstance().GetText(LocKeys.KEY_SETTING_LANGUAGE);

        this.mLogOutText.text = LocManager.GetInstance().GetText(LocKeys.KEY_SETTING_LOG_OUT);

    }
    public void RefreshToggleSprites()
    {
        // Removing before adding means a second call leaves one registration rather than two, as
        // long as RemoveEventListener drops the matching entry.
        GlobalEventNotify.GetInstance().RemoveEventListener(EVENT_UPDATE_UI, OnEventUpdateUIHandle);
        GlobalEventNotify.GetInstance().AddEventListener(EVENT_UPDATE_UI, OnEventUpdateUIHandle);
        // The dropdown is cleared before the supported languages are added, so a second call
        // lists them once.
        RebuildLanguageDropdown();
        // Icons are rebuilt from PlayerPrefs rather than the current sprites, so the page matches
        // stored values whenever it is reopened.
        int isClose = PlayerPrefs.GetInt(PlayerPrefKeys.SettingSoundKey, 0);
        if (isClose > 0)
        {
            mSoundImage.sprite = mCloseSprite;
        }
        else
        {
            mSoundImage.sprite = mOpenSprite;
        }
        int isCloseMusic = PlayerPrefs.GetInt(PlayerPrefKeys.SettingMusicKey, 0);
        if (isCloseMusic > 0)
        {
            mMusicImage.sprite = mCloseSprite;
        }
        else
        {
            mMusicImage.sprite = mOpenSprite;
        }
    }
    /// <summary>
    /// Does exactly what RefreshToggleSprites does: re-registers the event handler, rebuilds the
    /// dropdown and syncs both icons.
    /// </summary>
    public void RefreshSettingView()
    {
        GlobalEventNotify.GetInstance().RemoveEventListener(EVENT_UPDATE_UI, OnEventUpdateUIHandle);
        GlobalEventNotify.GetInstance().AddEventListener(EVENT_UPDATE_UI, OnEventUpdateUIHandle);
        RebuildLanguageDropdown();
        int isClose = PlayerPrefs.GetInt(PlayerPrefKeys.SettingSoundKey, 0);
        if (isClose > 0)
        {
            mSoundImage.sprite = mCloseSprite;
        }
        else
        {
            mSoundImage.sprite = mOpenSprite;
        }
        int isCloseMusic = PlayerPrefs.GetInt(PlayerPrefKeys.SettingMusicKey, 0);
        if (isCloseMusic > 0)
        {
            mMusicImage.sprite = mCloseSprite;
        }
        else
        {
            mMusicImage.sprite = mOpenSprite;
        }
    }
    private void OnClkMusicButton()
    {
        Debug.Log("音乐设置");
        int isCloseMusic = PlayerPrefs.GetInt(PlayerPrefKeys.SettingMusicKey, 0);
        // When music was off, clearing the flag also restarts the lobby music without waiting for
        // another trigger; turning it off stops background sound at once.
        if (isCloseMusic > 0)
        {
            PlayerPrefs.SetInt(PlayerPrefKeys.SettingMusicKey, 0);
            mMusicImage.sprite = mOpenSprite;


            //背景音乐的播放
            SoundManager.GetInstance().PlayBG(SoundIds4.LobbyMusic, false);
        }
        else
        {
            PlayerPrefs.SetInt(PlayerPrefKeys.SettingMusicKey, 1);
            mMusicImage.sprite = mCloseSprite;
            SoundManager.GetInstance().CloseBackgroundSound();
        }
        SoundManager.GetInstance().PlaySound(SoundIds4.ButtonClick);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }
    /// <summary>
    /// 点击返回
    /// </summary>
    private void OnClkBackButton()
    {
        Debug.Log("关闭设置页面");
        SoundManager.GetInstance().PlaySound(SoundIds4.ClosePage);
        // The update-event handler is dropped before the popup closes.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventListener(EVENT_UPDATE_UI, OnEventUpdateUIHandle);
        }
        PageManager.ClosePopupByKey(PageManager.SettingPageAltPath());
    }

    /// <summary>
    /// 退出登录
    /// </summary>
    private void OnClkLogoutButton()
    {
        UnityEngine.Debug.Log("退出登录");
        SoundManager.GetInstance().PlaySound(SoundIds4.ButtonClick);
        // If the message box page or its UIMessageBoxPage component is missing, the click does
        // nothing beyond the button sound.
        var go = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
        if (go != null)
        {
            var msgBoxSys = go.GetComponent<UIMessageBoxPage>();
            if (msgBoxSys != null)
            {
                msgBoxSys.SetMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL, LocManager.GetInstance().GetText(LocKeys.KEY_NOTICE_TITLE), LocManager.GetInstance().GetText(LocKeys.KEY_REGISTER_LOCAL_TIPS_9), OnClkSureLogout);
            }
        }
    }

    public void PopulateLanguageDropdown()
    {
        RebuildLanguageDropdown();
    }

    public void RebuildLanguageDropdown()
    {
        // The stored tag is matched against each item's mLanguage to pick the caption; if nothing
        // matches, mCurText keeps whatever it showed before.
        string strLanguageTag = UIDropDown.LoadLanguageCode();
        var allSupportTags = LocManager.GetInstance().GetLocalizationItems();
        // Assignment, not +=, so rebuilding replaces the handler instead of adding another.
        mSettingDropdown.onItemEvent = OnCurValChange;
        mSettingDropdown.ResetItems();

        // Items are added in the order of GetLocalizationItems, so dropdown index i is item i in
        // that list; OnCurValChange relies on this.
        for (int i = 0; i < allSupportTags.Count; i++)
        {
            mSettingDropdown.AddValue(allSupportTags[i].mLanguageDes);
            if (strLanguageTag.Equals(allSupportTags[i].mLanguage))
            {
                mSettingDropdown.mCurText.text = allSupportTags[i].mLanguageDes;
            }
        }
    }

    private void OnCurValChange(int nIndex)
    {
        // nIndex is a dropdown position, turned back into a language tag through the same list the
        // dropdown was built from.
        string strLanguage = LocManager.GetInstance().GetLocalizationItems()[nIndex].mLanguage;
        // The new tag is stored before anything is refreshed.
        PlayerPrefs.SetString(PlayerPrefKeys.LanguageTagKey, strLanguage);
        // This triggers OnEventUpdateUIHandle on this page, if a refresh method has registered it.
        GlobalEventNotify.GetInstance().SendEvent(EVENT_UPDATE_UI, null);
        // FindObjectsOfType returns only active objects, so inactive UGUILocText components are
        // not updated here.
        UGUILocText[] allLocTexts = FindObjectsOfType<UGUILocText>();
        foreach (UGUILocText locText in allLocTexts)
        {
            locText.UpdateText();
        }
        LoginManager.GetInstance().RequestLanguageChoose();
    }
    /// <summary>
    /// 退出登录回调
    /// </summary>
    /// <param name="nSel"></param>
    private void OnClkSureLogout(MessageBoxResult nSel)
    {
        // Only OK logs out and switches to the login state; the message box is closed for any
        // result.
        if (nSel == MessageBoxResult.enButton_OK)
        {
            LobbyManager.GetInstance().Logout();
            StateManager.SwitchState("CStateLogin", false);
        }
        PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
    }
    private void OnDisable()
    {
        this.mBackButton.onClick.RemoveListener(OnClkBackButton);
        this.mLogoutButton.onClick.RemoveListener(OnClkLogoutButton);
        this.mMusicButton.onClick.RemoveListener(OnClkMusicButton);
        this.mSoundButton.onClick.RemoveListener(OnClkSoundButton);
    }
}
