/*
 * Runs a profile popup that shows the account's head icon and name, lets the player pick a new
 * head, rename themselves and change their password. ShowProfile subscribes to global event 3,
 * builds one head item per loaded sprite under mRootObject and fills the name field from
 * LoginManager's account info. Clicking a head item marks it and sends its index to LobbyManager,
 * while the edit button unlocks the name field until editing ends and the nickname is sent. Event
 * 3 later refreshes the name and head. That listener is removed on back or destroy, and button
 * listeners follow OnEnable and OnDisable.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using ClientProto;

public class UIProfilePage : MonoBehaviour
{
    //===UI对象区域=====================================
    [SerializeField] Button mBackButton;
    [SerializeField] Button mEditButton;
    [SerializeField] Button mSubmitButton;
    [SerializeField] InputField mOldPasswordInputField;
    [SerializeField] InputField mNewPasswordInputField;
    [SerializeField] InputField mConfirmPasswordInputField;
    [SerializeField] Image mHeadImage;
    [SerializeField] Text mNameText;
    [SerializeField] GameObject mRootObject;
    [SerializeField] GameObject mHeadItemPrefab;
    [SerializeField] InputField mNameInputField;

    void Start()
    {
       
    }

    void OnDestroy()
    {
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventListener(3, __onInitNameAndHead);
        }
        mBackButton = null;
        mEditButton = null;
        mSubmitButton = null;
        mOldPasswordInputField = null;
        mNewPasswordInputField = null;
        mConfirmPasswordInputField = null;
        mRootObject = null;
        mHeadItemPrefab = null;
        mHeadImage = null;
        mNameText = null;
        mNameInputField = null;
    }

    void initialHeadPanel()
    {
        // The head index defaults to 0 when there is no account info or the icon string is empty;
        // otherwise the icon holds a decimal index, so "5" selects the item built from
        // tSpriteArray[5], and a non-numeric icon makes int.Parse throw a FormatException.
        int mCurrHeadID = 0;
        AccountBaseInfo baseInfo = LoginManager.GetInstance().GetAccountInfo();
        if (baseInfo!=null)
        {
            string icon = baseInfo.icon;
           
            if ((icon == null)||(icon!=null && icon.Length==0))
            {
                mCurrHeadID = 0;
            }
            else
            {
                mCurrHeadID = int.Parse(icon);
            }
        }
        // If no sprite comes back for the index, the image keeps whatever sprite it already had.
        Sprite tCurrSprite = PageManager.GetHeadSpriteAlt(mCurrHeadID);
        if (tCurrSprite!=null)
        {
            mHeadImage.sprite = tCurrSprite;
        }
        Debug.Log("MyHead:"+ tCurrSprite + ":" + mHeadImage.sprite);
        Debug.Log("MyheadTexure:" +mHeadImage.sprite.texture);
        Debug.Log("MyheadTexure2:" + mHeadImage.sprite.texture.name);

        // Each sprite's array position becomes its item's id, which is what mCurrHeadID is
        // compared against and what gets sent back when that item is clicked.
        Sprite[] tSpriteArray = PageManager.LoadHeadSpriteArray();
        for (int i = 0; i < tSpriteArray.Length; i++)
        {
            GameObject tItemObj = GameObject.Instantiate(mHeadItemPrefab);
            if (tItemObj!=null)
            {
                tItemObj.SetActive(true);
                // SetParent keeps the world transform by default, so the local scale and position
                // are reset right after to fit the item under the root.
                tItemObj.transform.SetParent(mRootObject.transform);
                tItemObj.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
                tItemObj.transform.localPosition = Vector3.zero;
                UIProfilePageItem UIProfilePageItem = tItemObj.GetComponent<UIProfilePageItem>();
                if (UIProfilePageItem!=null)
                {
                    UIProfilePageItem.InitializeWithHead(tSpriteArray[i],i, __onHeadItemEventCallBack);
                    if (mCurrHeadID==i)
                    {
                        UIProfilePageItem.ShowSelectedState();
                    }
                    else
                    {
                        UIProfilePageItem.ShowUnselectedState();
                    }
                }
            }
        }
    }
    
    void __onHeadItemEventCallBack(UIProfilePageItem iUIProfilePageItem)
    {
        // Every child of mRootObject is set to unselected before the clicked item is marked, so
        // the clicked item ends up as the one shown as selected.
        int mLength = mRootObject.transform.childCount;
        for (int i = 0; i < mLength; i++)
        {
             mRootObject.transform.GetChild(i).GetComponent<UIProfilePageItem>().ShowUnselectedState();
        }
        iUIProfilePageItem.ShowSelectedState();
        // The id is sent as a string, the same form that initialHeadPanel and __onInitNameAndHead
        // parse back from the account's icon.
        LobbyManager.GetInstance().RequestHeadIconUpdate(iUIProfilePageItem.GetItemId().ToString());
    }
   
    void __OnChangePasswordButtonClick()
    {
        SoundManager.GetInstance().PlaySound(SoundIds4.PROFILECOM_SELECT);
        Debug.Log("提交密码修改");
        string tTipStr = string.Empty;
        // The checks run in order (old filled, new filled, confirm filled, confirm equals new) and
        // the first one that fails picks the tip. For example, old "a", new "abc" and confirm
        // "abd" gives the mismatch text.
        if (mOldPasswordInputField.text != null && mOldPasswordInputField.text.Length > 0)
        {
            if (mNewPasswordInputField.text != null && mNewPasswordInputField.text.Length > 0)
            {
                if (mConfirmPasswordInputField.text != null && mConfirmPasswordInputField.text.Length > 0)
                {
                    if (mConfirmPasswordInputField.text.Equals(mNewPasswordInputField.text))
                    {
                        LobbyManager.GetInstance().RequestChangePassword(mOldPasswordInputField.text, mNewPasswordInputField.text);
                        // A valid form returns here, so the tip page opens only on a failed check.
                        return;
                    }
                    else
                    {
                        tTipStr = LocManager.GetInstance().GetText(LocKeys.KEY_PROFILE_CHECK_OLD_AND_NEW);
                    }
                }
                else
                {
                    tTipStr = LocManager.GetInstance().GetText(LocKeys.KEY_PROFILE_CHECK_CONFIRMPASS);
                }
            }
            else
            {
                tTipStr = LocManager.GetInstance().GetText(LocKeys.KEY_PROFILE_CHECK_NEWPASS);
            }
        }
        else
        {
            tTipStr = LocManager.GetInstance().GetText(LocKeys.KEY_PROFILE_CHECK_OLDPASS);
        }
        // The popup is opened with the chosen localized text and shown with a duration argument of
        // 1f.
        GameObject tTipPage = PageManager.OpenPage(PageManager.TipsPagePath(), false);
        if (tTipPage != null)
        {
            UITipsPage tUITipsPage = tTipPage.GetComponent<UITipsPage>();
            if (tUITipsPage != null)
            {
                tUITipsPage.ShowTips(tTipStr, 1f);
            }
        }
            
    }

    void __OnEditorButtonClick()
    {
        SoundManager.GetInstance().PlaySound(SoundIds4.PROFILECOM_SELECT);
        Debug.Log("编辑用户名");
        // The field stays editable until __onChangeNameEndCallBack locks it again.
        mNameInputField.interactable = true;
        mNameInputField.readOnly = false;
    }

    /// <summary>
    /// Handler for global event 3. It ignores its arguments and rereads the account info,
    /// refreshing both the name field and the head image.
    /// </summary>
    void __onInitNameAndHead(int iEventId, object iData)
    {
        int mCurrHeadID = 0;
        AccountBaseInfo baseInfo = LoginManager.GetInstance().GetAccountInfo();
        if (baseInfo != null)
        {
            string icon = baseInfo.icon;

            if ((icon == null) || (icon != null && icon.Length == 0))
            {
                mCurrHeadID = 0;
            }
            else
            {
                mCurrHeadID = int.Parse(icon);
            }
            mNameInputField.text = baseInfo.name;
        }
        Sprite tCurrSprite = PageManager.GetHeadSpriteAlt(mCurrHeadID);
        // Unlike initialHeadPanel, this guards mHeadImage.
        if (tCurrSprite != null && mHeadImage != null)
        {
            mHeadImage.sprite = tCurrSprite;
        }
    }

    void __onChangeNameEndCallBack(string iName)
    {
        // The field is relocked, then the nickname request is sent with the field's current text
        // whenever editing ends, whether or not the name changed.
        mNameInputField.interactable = false;
        mNameInputField.readOnly = true;
        LobbyManager.GetInstance().SendChangeNickname(mNameInputField.text);
    }

    void __onBackButtonClick()
    {
        SoundManager.GetInstance().PlaySound(SoundIds4.PROFILECOM_CLOSE);
        Debug.Log("关闭用户详情");
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            // Removing the event 3 listener before closing lets a later ShowProfile subscribe once
            // again.
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventListener(3, __onInitNameAndHead);
        }
        PageManager.ClosePopupByKey(PageManager.ProfilePageAltPath());
    }

    /*===接口方法区域===============================================*/
    public void ShowProfile()
    {
        // Subscribes here and unsubscribes on back and when the page is destroyed, so each
        // ShowProfile must be paired with a close or the handler is added again.
        GlobalEventNotify.GetInstance().AddEventListener(3, __onInitNameAndHead);
        // The head panel is built before the name is filled, and both read the same account info.
        initialHeadPanel();
        AccountBaseInfo baseInfo = LoginManager.GetInstance().GetAccountInfo();
        if (baseInfo != null)
        {
            mNameInputField.text = baseInfo.name;
        }
    }

    private void OnEnable()
    {
        // Listeners are added on enable and removed on disable, so each enable cycle leaves
        // exactly one of each attached.
        mBackButton.onClick.AddListener(__onBackButtonClick);
        mEditButton.onClick.AddListener(__OnEditorButtonClick);
        mSubmitButton.onClick.AddListener(__OnChangePasswordButtonClick);
        mNameInputField.onEndEdit.AddListener(__onChangeNameEndCallBack);
    }

    private void OnDisable()
    {
        mBackButton.onClick.RemoveListener(__onBackButtonClick);
        mEditButton.onClick.RemoveListener(__OnEditorButtonClick);
        mSubmitButton.onClick.RemoveListener(__OnChangePasswordButtonClick);
        mNameInputField.onEndEdit.RemoveListener(__onChangeNameEndCallBack);
    }
    
}
