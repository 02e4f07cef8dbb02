/*
 * Runs a settings popup with switches for background music and sound effects, a language dropdown,
 * a logout confirmation and a landscape/portrait toggle group. Music and sound are stored as
 * PlayerPrefs integers, where a value above zero means the feature is off. InitSettingView has to
 * be called to register the language-refresh handler, fill the dropdown and set the two icons.
 * OnEnable and OnDisable attach and detach the button handlers as a pair. Picking a language
 * stores its tag, raises the refresh event and re-applies every UGUILocText in the scene.
 * Orientation choices are pushed to every UIWhirlSet found in the scene.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using FenbeNex;
using UnityEngine.UI;

/**
* 设置界面逻辑
*/
public class UISettingGame40Page : MonoBehaviour {

    /// <summary>
    /// ClickLanguageItem sends this id and InitSettingView listens for it, so the page receives its
    /// own language change and relabels itself.
    /// </summary>
    const int REFRESH_LANGUAGE_EVENT = 5;

    /// <summary>
    /// mOpenSprite shows while a setting is on (stored value zero or unset), and mCloseSprite shows
    /// while it is stored above zero.
    /// </summary>
    [SerializeField]
    Sprite mOpenSprite;
    [SerializeField]
    Sprite mCloseSprite;
    [SerializeField]
    Image mMusicImage;
    [SerializeField]
    Image mSoundImage;
    [SerializeField]
    Button mBackButton;
    [SerializeField]
    Button mMusicButton;
    [SerializeField]
    Button mSoundButton;
    [SerializeField]
    Button mLogoutButton;
    [SerializeField]
    GameObject mSettingItemObj;
    [SerializeField]
    GameObject mSettingRootObj;
    [SerializeField]
    UIDropDown mSettingDropdown;
    [SerializeField]
    Text mTitleText;
    [SerializeField]
    Text mMusicText;
    [SerializeField]
    Text mSoundText;
    [SerializeField]
    Text mLanguageText;
    [SerializeField]
    Text mLogOutText;
    /// <summary>
    /// OnEnable treats child 0 as landscape and child 1 as portrait, while the orientation handlers
    /// tell them apart only by the name "Vertical".
    /// </summary>
    [SerializeField]
    ToggleGroup toggleG;



    // Use this for initialization
    void Start () {
		
	}

    public void InitSettingView()
    {
        // Removing the handler before adding it keeps repeated calls, such as through
        // ReloadSettingView, from stacking registrations.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(REFRESH_LANGUAGE_EVENT, OnRefreshLanguage);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(REFRESH_LANGUAGE_EVENT, OnRefreshLanguage);
        PopulateLanguageDropdown();
        //设置音效图标
        int enableMusic = PlayerPrefs.GetInt(PlayerPrefKeys.SettingSoundKey, 0);
        // The default of 0 means a fresh install shows sound effects as on, with the open sprite.
        if (enableMusic > 0)
        {
            mSoundImage.sprite = mCloseSprite;
        }
        else//关闭
        {
            mSoundImage.sprite = mOpenSprite;
        }
        //设置背景音乐图标
        int mIsSoundState = PlayerPrefs.GetInt(PlayerPrefKeys.SettingMusicKey, 0);
        if (mIsSoundState > 0)
        {
            mMusicImage.sprite = mCloseSprite;
        }
        else//关闭
        {
            mMusicImage.sprite = mOpenSprite;
        }
    }

    public void ReloadSettingView()
    {
        InitSettingView();
    }

    /// <summary>
    /// 退出登录
    /// </summary>
    private void OnClickLogout()
    {
        UnityEngine.Debug.Log("退出登录");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.ButtonClick);
        // If the page or its UIMessageBoxPage component is missing, the click only logs and plays
        // the sound and no confirmation appears. The answer from the dialog goes to OnClickCANCEL.
        GameObject player = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
        if (player != null)
        {
            UIMessageBoxPage messageBox = player.GetComponent<UIMessageBoxPage>();
            if (messageBox != null)
            {
                messageBox.SetMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_REGISTER_LOCAL_TIPS_9), OnClickCANCEL);
            }
        }
    }

    // Update is called once per frame
    void Update () {
		
	}
    /// <summary>
    /// These handlers are removed in OnDisable, so enabling the page again does not add them a
    /// second time.
    /// </summary>
    void OnEnable()
    {
        //监听
        mBackButton.onClick.AddListener(OnClikBackButton);
        mLogoutButton.onClick.AddListener(OnClickLogout);
        mMusicButton.onClick.AddListener(OnClickMusicSet);
        mSoundButton.onClick.AddListener(OnClickSoudSet);
        // A stored "Screen" value of 1 selects the landscape toggle. Any other value, including
        // the unset default of 0, selects portrait.
        if (PlayerPrefs.GetInt("Screen")==1)
        {
            ///横屏
            toggleG.transform.GetChild(0).GetComponent<Toggle>().isOn = true;
            toggleG.transform.GetChild(1).GetComponent<Toggle>().isOn = false;
            
        }
        else
        {
            toggleG.transform.GetChild(0).GetComponent<Toggle>().isOn = false;
            toggleG.transform.GetChild(1).GetComponent<Toggle>().isOn = true;
        }
    }
    private void ClickLanguageItem(int index)
    {
        // The index is a row position. Rows were added in FillLanguageDropdown in the order of
        // this same list, so the index maps back to the same entry as long as the list has not
        // changed since.
        string language = LMMonoSingleton<LocManager>.GetInstance().GetLocalizationItems()[index].mLanguage;
        PlayerPrefs.SetString(PlayerPrefKeys.LanguageTagKey, language);
        // The event is raised before the scene texts are updated, so this page's labels are
        // reloaded first.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(REFRESH_LANGUAGE_EVENT, null);
        // FindObjectsOfType returns only active objects, so texts on inactive objects are not
        // refreshed here.
        UGUILocText[] textArrys = UnityEngine.Object.FindObjectsOfType<UGUILocText>();
        foreach (var item in textArrys)
        {
            item.UpdateText();
        }
    }
    /// <summary>
    /// The dropdown's click handler is set on every call. The label is only set when a language
    /// matches, so without a match it keeps whatever text it already had.
    /// </summary>
    public void FillLanguageDropdown()
    {
        //语言设置
        string currentValue = PlayerPrefs.GetString(PlayerPrefKeys.LanguageTagKey, "EN");
        //根据配置插入需要的语言
        List<LocalizationItem> list = LMMonoSingleton<LocManager>.GetInstance().GetLocalizationItems();
        mSettingDropdown.onItemEvent = ClickLanguageItem;
        // The rows are cleared first, so calling this again does not list the languages twice.
        mSettingDropdown.ResetItems();
        for (int i = 0; i < list.Count; i++)
        {
            // When no entry matches the stored language, which defaults to "EN", the label shows
            // the first row.
            mSettingDropdown.AddValue(list[i].mLanguageDes);
            if (currentValue.Equals(list[i].mLanguage))
            {
                mSettingDropdown.mCurText.text = list[i].mLanguageDes;
            }
        }
    }

    public void PopulateLanguageDropdown()
    {
        FillLanguageDropdown();
    }

    void OnDisable()
    {
        mBackButton.onClick.RemoveListener(OnClikBackButton);
        mLogoutButton.onClick.RemoveListener(OnClickLogout);
        mMusicButton.onClick.RemoveListener(OnClickMusicSet);
        mSoundButton.onClick.RemoveListener(OnClickSoudSet);
    }

    /// <summary>
    /// This runs the same steps as ApplyOrientationSelection. The first toggle that is on decides
    /// the orientation: "Vertical" means portrait and any other name means landscape. If no toggle
    /// is on, isHeng keeps its earlier value and nothing is sent.
    /// </summary>
    public void OnClickHorizatol()
    {
        foreach (Toggle s in toggleG.ActiveToggles())
        {
            if (s.isOn)
            {
                if (s.name == "Vertical")
                {
                    isHeng = false;
                    UnityEngine.Debug.Log("当前竖版");
                }
                else
                {
                    isHeng = true;
                    UnityEngine.Debug.Log("当前横版");
                }
                // Every UIWhirlSet in the scene receives the choice, not just those under this
                // page.
                UIWhirlSet[] uiWhirl = UnityEngine.Object.FindObjectsOfType<UIWhirlSet>();
                if (uiWhirl.Length > 0)
                {
                    for (int i = 0; i < uiWhirl.Length; i++)
                    {
                        uiWhirl[i].SetOrientationLandscape(isHeng);

                    }
                }
                break;
            }
        }
    }
    /// <summary>
    /// This starts as landscape and keeps the last orientation applied by either handler.
    /// </summary>
    private bool isHeng = true;
    /// <summary>
    /// The orientation chosen here is sent only to the UIWhirlSet objects and is not written to the
    /// "Screen" key that OnEnable reads.
    /// </summary>
    public void ApplyOrientationSelection()
    {
        foreach (Toggle s in toggleG.ActiveToggles())
        {
            if (s.isOn)
            {
                if (s.name == "Vertical")
                {
                    isHeng = false;
                    UnityEngine.Debug.Log("当前竖版");
                }
                else
                {
                    isHeng = true;
                    UnityEngine.Debug.Log("当前横版");
                }
                UIWhirlSet[] uiWhirl = UnityEngine.Object.FindObjectsOfType<UIWhirlSet>();
                if (uiWhirl.Length > 0)
                {
                    for (int i= 0; i< uiWhirl.Length; i++)
                    {
                        uiWhirl[i].SetOrientationLandscape(isHeng);
                        
                    }
                }
                break;
            }
        }
       
    }

    /// <summary>
    /// Both parameters are ignored. The handler reloads the five fixed labels from LocManager for
    /// the current language.
    /// </summary>
    void OnRefreshLanguage(int event_id, object param)
    {
        mTitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_SETTING_TITLE);
        mMusicText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_SETTING_MUSIC);
        mSoundText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_SETTING_SOUND);
        mLanguageText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_SETTING_LANGUAGE);
        mLogOutText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_SETTING_LOG_OUT);
    }
    /// <summary>
    /// 音乐设置
    /// </summary>
    void OnClickMusicSet()
    {
        UnityEngine.Debug.Log("音乐设置");
        // A value above zero means the music is off: the click switches it on, writes 0 and plays
        // the lottery loop again. Zero or unset switches it off, writes 1 and stops the music.
        int enableMusic = PlayerPrefs.GetInt(PlayerPrefKeys.SettingMusicKey, 0);
        if (enableMusic > 0)
        {
            PlayerPrefs.SetInt(PlayerPrefKeys.SettingMusicKey, 0);
            mMusicImage.sprite = mOpenSprite;
            LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds3.Lottery_LOST_BG), true);
        }
        else
        {
            PlayerPrefs.SetInt(PlayerPrefKeys.SettingMusicKey, 1);
            mMusicImage.sprite = mCloseSprite;
            LMMonoSingleton<SoundManager>.GetInstance().CloseBackgroundSound();
        }
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.ButtonClick);
    }

    /// <summary>
    /// Only OK logs out through LobbyManager and then switches to the login state. For any result,
    /// the dialog is closed using the same key it was opened with.
    /// </summary>
    void OnClickCANCEL(MessageBoxResult result)
    {
        if (result == MessageBoxResult.enButton_OK)
        {
            LMMonoSingleton<LobbyManager>.GetInstance().Logout();
            StateManager.SwitchState("CStateLogin", false);
        }
        PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
    }

    void OnDestroy()
    {
        // GetInstanceWithoutCreate avoids creating the notifier during teardown just to unregister
        // from it.
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(REFRESH_LANGUAGE_EVENT, OnRefreshLanguage);
        }
        //UI object release.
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
    /// 界面关闭
    /// </summary>
    void OnClikBackButton()
    {
        UnityEngine.Debug.Log("关闭设置页面");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.ClosePage);
        // The handler is also dropped here when the page closes. A later InitSettingView call
        // registers it again.
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(REFRESH_LANGUAGE_EVENT, OnRefreshLanguage);
        }
        // The page closes by its prefab key, while the logout dialog closes by
        // MessageBoxPageAltPath.
        PageManager.ClosePopupByKey(PageManager.SettingGame40PagePrefab);
    }

    /// <summary>
    /// 音效设置
    /// </summary>
    void OnClickSoudSet()
    {
        UnityEngine.Debug.Log("音效设置");
        int enableMusic = PlayerPrefs.GetInt(PlayerPrefKeys.SettingSoundKey, 0);
        // This uses the same rule as music, flipping the stored value between 0 (on) and 1 (off).
        // Only the icon and the key change here, and the click sound plays after the new value is
        // saved.
        if (enableMusic > 0)
        {
            PlayerPrefs.SetInt(PlayerPrefKeys.SettingSoundKey, 0);
            mSoundImage.sprite = mOpenSprite;
        }
        else
        {
            PlayerPrefs.SetInt(PlayerPrefKeys.SettingSoundKey, 1);
            mSoundImage.sprite = mCloseSprite;
        }
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.ButtonClick);
    }
}
