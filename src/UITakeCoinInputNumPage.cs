/*
 * A numeric keypad panel that builds a whole-number amount digit by digit and passes it to
 * onInputOk when the player confirms. Init and BindButtons do the same wiring of the digit,
 * delete, close and OK buttons; calling both registers every handler twice, so one tap would add
 * two digits. ResetInput and ClearInput both set the amount to zero. mNowNum holds the value, and
 * RefreshNumText copies it into mNumText.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UITakeCoinInputNumPage : MonoBehaviour
{
    public delegate void InputOkHandler(long num);
    public UITakeCoinInputNumPage.InputOkHandler onInputOk;
    [SerializeField]
    private Button mCloseBtn;
    [SerializeField]
    private Button mOkBtn;
    [SerializeField]
    private Button mDeleteBtn;
    [SerializeField]
    private Button[] mNumberButton;
    [SerializeField]
    private Text mNumText;
    private long mNowNum;


	public void Init()
	{
		for (int i = 0; i < this.mNumberButton.Length; i++)
		{
			EventTriggerListener.Get(this.mNumberButton[i].gameObject).onClick += new EventTriggerListener.PointerClickHandler(this.OnNumberClick);
		}
        this.mCloseBtn.onClick.AddListener(this.OnCloseClick);
        this.mOkBtn.onClick.AddListener(this.OnOkClick);
        this.mDeleteBtn.onClick.AddListener(this.OnDeleteClick);
        this.mNumText.text = string.Empty;
	}
	public void ResetInput()
	{
		this.mNowNum = 0L;
		this.RefreshNumText();
	}
    #region
    void Update()
    {
    }
    #endregion
    #region
    void Start()
    {
    }
    #endregion
    #region
    private void OnNumberClick(GameObject go, PointerEventData eventData)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.COIN_DEPOSIT);
        // The limit counts characters of the formatted text, not digits, so any characters
        // CoinFormatter adds count toward the 18.
        if (this.mNumText.text.Length < 18)
        {
            // The digit is read from the button GameObject's name, so each number button must be
            // named with a single digit or int.Parse throws; with 12 entered, tapping "5" gives
            // 125.
            int num = int.Parse(go.name);
            this.mNowNum = this.mNowNum * 10L + (long)num;
            this.RefreshNumText();
        }
    }
    #endregion
    #region
    private void RefreshNumText()
    {
        // Zero shows as blank, so tapping 0 first keeps mNowNum at 0 and the text empty.
        if (this.mNowNum == 0L)
        {
            this.mNumText.text = string.Empty;
        }
        else
        {
            this.mNumText.text = CoinFormatter.MoneyMinus(this.mNowNum);
        }
    }
    #endregion
    #region
    private void OnDeleteClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.COIN_DEPOSIT);
        // Integer division drops the last digit, turning 125 into 12; at 0 it stays 0.
        this.mNowNum /= 10L;
        this.RefreshNumText();
    }
    #endregion

    public void BindButtons()
    {
        for (int i = 0; i < this.mNumberButton.Length; i++)
        {
            EventTriggerListener.Get(this.mNumberButton[i].gameObject).onClick += new EventTriggerListener.PointerClickHandler(this.OnNumberClick);
        }
        this.mCloseBtn.onClick.AddListener(this.OnCloseClick);
        this.mOkBtn.onClick.AddListener(this.OnOkClick);
        this.mDeleteBtn.onClick.AddListener(this.OnDeleteClick);
        this.mNumText.text = string.Empty;
    }
    public void ClearInput()
    {
        this.mNowNum = 0L;
        this.RefreshNumText();
    }
    #region
    private void OnOkClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.COIN_DEPOSIT);
        // The panel is hidden before the callback runs, and the callback receives 0 if nothing was
        // entered.
        base.gameObject.SetActive(false);
        if (this.onInputOk != null)
        {
            this.onInputOk(this.mNowNum);
        }
    }
    #endregion
    #region
    private void OnCloseClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.BACK);
        base.gameObject.SetActive(false);
    }
    #endregion
}
