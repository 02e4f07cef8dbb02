/*
 * A keypad panel that builds a whole number digit by digit. Init must run first to wire the
 * buttons and clear the label. Digit presses append to mNowNum, delete drops its last digit, and
 * each change redraws the label. OK hides the panel and passes the number to onInputOk, while
 * close only hides it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UITakeCoinInputNumPages : MonoBehaviour
{
	public delegate void NumberConfirmedHandler(long number);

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

	public NumberConfirmedHandler onInputOk;

	public void Init()
	{
		for (int i = 0; i < this.mNumberButton.Length; i++)
		{
			EventTriggerListener.Get(this.mNumberButton[i].gameObject).onClick += this.OnNumberClick;
		}
		this.mCloseBtn.onClick.AddListener(this.OnCloseClick);
		this.mOkBtn.onClick.AddListener(this.OnOkClick);
		this.mDeleteBtn.onClick.AddListener(this.OnDeleteClick);
		this.mNumText.text = string.Empty;
	}

	private void Start()
	{
	}

	public void ClearNumber()
	{
		this.mNowNum = 0L;
		this.RefreshNumText();
	}

	private void Update()
	{
	}

	private void RefreshNumText()
	{
		// Zero shows as an empty label rather than a formatted zero.
		if (this.mNowNum == 0L)
		{
			this.mNumText.text = string.Empty;
		}
		else
		{
			this.mNumText.text = CoinFormatter.MoneyMinus(this.mNowNum);
		}
	}

	private void OnNumberClick(GameObject value, PointerEventData eventData)
	{
		SoundManager.GetInstance().PlaySound(SoundIds4.COIN_DEPOSIT);
		// Input is capped by the length of the displayed text, not of the number itself.
		if (this.mNumText.text.Length < 18)
		{
			// The button's GameObject name is parsed as its digit, so pressing 7 at 12 gives 12 *
			// 10 + 7 = 127.
			int num = int.Parse(value.name);
			this.mNowNum = this.mNowNum * 10L + (long)num;
			this.RefreshNumText();
		}
	}

	private void OnCloseClick()
	{
		SoundManager.GetInstance().PlaySound(SoundIds4.BACK);
		base.gameObject.SetActive(false);
	}

	private void OnDeleteClick()
	{
		SoundManager.GetInstance().PlaySound(SoundIds4.COIN_DEPOSIT);
		// Integer division drops the last digit, so 127 becomes 12 and 0 stays 0.
		this.mNowNum /= 10L;
		this.RefreshNumText();
	}

	private void OnOkClick()
	{
		SoundManager.GetInstance().PlaySound(SoundIds4.COIN_DEPOSIT);
		base.gameObject.SetActive(false);
		if (this.onInputOk != null)
		{
			this.onInputOk(this.mNowNum);
		}
	}
}
