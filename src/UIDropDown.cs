/*
 * Implements a dropdown whose entries come from valueLists, with no item objects kept between
 * openings. Each opening instantiates one item prefab per value under mListViewGo, and each
 * closing destroys them all. All three buttons route to ClickSwitch, which opens or closes
 * depending on whether mListViewGo is active. Picking an item writes mCurText, raises
 * onValueChange, closes the list, and then raises onItemEvent with the matching index. Two static
 * helpers resolve a language code from PlayerPrefs or the system language and map it to
 * eConfigLanguage.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIDropDown : MonoBehaviour {
    [SerializeField]
    private Button mDropDownBtn;

    [SerializeField]
    private Button mDropDownImgBtn;

    [SerializeField]
    private GameObject mListViewGo;

    [SerializeField]
    private GameObject mItemPrefab;

    [SerializeField]
    public Text mCurText;

    [SerializeField]
    private Button hideImageBtn;

    [SerializeField]
    private List<string> valueLists;

    private const int mItemHeight = 32;
    private const int mListViewEmptyHeight = 8;

    public delegate void ItemSelectedHandler(int tIndex);

    public ItemSelectedHandler onItemEvent;

    public delegate void ValueChangedHandler(string tStrVal);

    public ValueChangedHandler onValueChange;

    #region UnityEvent

    private void Awake() {
    }

    private void OnEnable() {
        mDropDownBtn.onClick.AddListener(OnDropDownClick);
        mDropDownImgBtn.onClick.AddListener(OnDropDownClick);
        hideImageBtn.onClick.AddListener(OnDropDownClick);
        // hideImageBtn starts hidden and is shown only while the list is open, so a click on it
        // closes the list.
        hideImageBtn.gameObject.SetActive(false);
    }

    private void OnDisable() {
        mDropDownBtn.onClick.RemoveListener(OnDropDownClick);
        mDropDownImgBtn.onClick.RemoveListener(OnDropDownClick);
        hideImageBtn.onClick.RemoveListener(OnDropDownClick);
    }

    private void OnDestroy() {
        mDropDownBtn = null;
        mDropDownImgBtn = null;
        mListViewGo = null;
        mItemPrefab = null;
        mCurText = null;
        hideImageBtn = null;
    }

    #endregion

    #region Logic

    /// <summary>
    /// The prefab must have a child named "Item_Checkmark" with an Image and a Text child. The
    /// checkmark is on for every entry whose string equals the current text, so duplicate values
    /// are all checked. The object is renamed to its index.
    /// </summary>
    private void SetItemData(Transform targetObj, int index) {
        Transform itemTran = targetObj;
        Image checkImage = itemTran.Find("Item_Checkmark").GetComponent<Image>();
        itemTran.GetComponentInChildren<Text>(true).text = valueLists[index];

        if (valueLists[index] == mCurText.text) {
            checkImage.enabled = true;
        }
        else {
            checkImage.enabled = false;
        }

        itemTran.GetComponent<Button>().onClick.AddListener(() => { OnToggleItem(itemTran.gameObject); });
        itemTran.name = index + string.Empty;
        itemTran.gameObject.SetActive(true);
    }

    private void OnToggleItem(GameObject itemGo) {
        // The value is read back from the clicked item's "Item_Text" label rather than looked up
        // in valueLists by index.
        mCurText.text = itemGo.transform.Find("Item_Text").GetComponent<Text>().text;

        if (null != onValueChange) {
            onValueChange(mCurText.text);
        }

        // The list is closed before onItemEvent fires, so handlers see it already hidden.
        ClickHideBtn();
        if (null != onItemEvent) {
            // The index is found by string comparison. For duplicate values the first index is
            // reported, and if the text matches no entry, onItemEvent is not raised.
            for (int i = 0; i < valueLists.Count; i++) {
                if (mCurText.text == valueLists[i]) {
                    onItemEvent(i);
                    return;
                }
            }
        }
    }

    #endregion

    public void AddValue(string text) {
        if (null == valueLists) {
            valueLists = new List<string>();
        }

        if (null != valueLists) {
            valueLists.Add(text);
        }

        // The first value added while the text is empty becomes the shown value. For example,
        // after ResetItems, AddValue("A") then AddValue("B") shows "A".
        if (mCurText.text == string.Empty) {
            mCurText.text = text;
        }
    }

    /// <summary>
    /// Only the data and the label are cleared. Any item objects currently open are left in place.
    /// </summary>
    public void ResetItems() {
        if (null == valueLists) {
            valueLists = new List<string>();
        }

        valueLists.Clear();
        mCurText.text = string.Empty;
    }

    public static string LoadLanguageCode() {
        // A stored code is returned unchanged. Only when none is stored is the system language
        // mapped: Indonesian gives "IN", Thai gives "TH", and anything else gives "EN".
        string langstr = PlayerPrefs.GetString(PlayerPrefKeys.LanguageTagKey, string.Empty);
        if (string.IsNullOrEmpty(langstr)) {
            if (Application.systemLanguage == SystemLanguage.Indonesian) {
                langstr = "IN";
            }
            else if (Application.systemLanguage == SystemLanguage.Thai) {
                langstr = "TH";
            }
            else {
                langstr = "EN";
            }
        }

        return langstr;
    }

    public static eConfigLanguage GetCurrentLanguage() {
        string curLang = LoadLanguageCode();
        // Codes other than EN, TH and IN fall through to this Indonesian default.
        eConfigLanguage lang = eConfigLanguage.enLanguage_IN;
        switch (curLang) {
            case "EN":
                lang = eConfigLanguage.enLanguage_EN;
                break;
            case "TH":
                lang = eConfigLanguage.enLanguage_TH;
                break;
            case "IN":
                lang = eConfigLanguage.enLanguage_IN;
                break;
        }

        return lang;
    }

    #region UI

    private void ClickShow() {
        hideImageBtn.gameObject.SetActive(true);
        if (valueLists.Count == 0) {
            // An empty list is shown as a strip 8 units high instead of collapsing to zero.
            mListViewGo.GetComponent<RectTransform>().sizeDelta = new Vector2(mListViewGo.GetComponent<RectTransform>().sizeDelta.x,
            mListViewEmptyHeight);
        }
        else {
            for (int index = 0; index < valueLists.Count; index++) {
                Transform itemGo = Instantiate(mItemPrefab, mListViewGo.transform).transform;
                // Items stack downward 32 units apart, so index 2 sits at y = -64, and three items
                // make the list 96 high.
                itemGo.localPosition = new Vector3(0, mItemHeight * index * -1, 0);
                SetItemData(itemGo, index);
            }

            mListViewGo.GetComponent<RectTransform>().sizeDelta = new Vector2(mListViewGo.GetComponent<RectTransform>().sizeDelta.x,
            mItemHeight * valueLists.Count);
        }

        mListViewGo.SetActive(true);
    }

    private void ClickHideBtn() {
        hideImageBtn.gameObject.SetActive(false);
        // Destroy takes effect at the end of the frame, so childCount and the child indices stay
        // stable while this loop runs.
        for (int i = 0; i < mListViewGo.transform.childCount; i++) {
            int index = i;
            mListViewGo.transform.GetChild(index).GetComponent<Button>().onClick.RemoveListener(() => {
                OnToggleItem(mListViewGo.transform.GetChild(index).gameObject);
            });
            Destroy(mListViewGo.transform.GetChild(index).gameObject);
        }

        mListViewGo.SetActive(false);
    }

    private void ClickSwitch() {
        // The list's own active state is the sole record of whether the dropdown is open.
        if (mListViewGo.activeSelf) {
            ClickHideBtn();
        }
        else {
            ClickShow();
        }
    }

    private void OnDropDownClick() {
        ClickSwitch();
    }

    #endregion
}
