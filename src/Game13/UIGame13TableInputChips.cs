/*
 * A numeric keypad panel that builds a positive whole-number amount one digit at a time. Init must
 * run first: it hooks the digit, OK, delete and close buttons to the private handlers. Each tap
 * changes mNowNum, and displayNum then redraws mNumText from that value. OK passes the amount to
 * onInputOk and hides the panel. Close hides the panel and passes 0 to onInputClose. OnDestroy
 * unhooks everything that Init hooked up.
 */
using UnityEngine;

using UnityEngine.UI;

namespace Game13
{
	public class UIGame13TableInputChips : MonoBehaviour
	{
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

		private long mNowNum = 0;

		private void OkTouchInputBtn()
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(ChipSoundKey.SICBO_CLICK));
			// A zero amount is refused with a two-second message, and the panel stays open.
			if (mNowNum > 0)
			{
				gameObject.SetActive(false);
				if (onInputOk != null)
				{
					onInputOk(mNowNum);
				}
			}
			else
			{
				UIGame13Root.Instance().ShowMessage(LMMonoSingleton<LocManager>.GetInstance().GetText(Game13LocKeys.KEY_GAME13_PROMPT_INPUT_ERROR),2f);
			}
		}

		private void touchTouchBtn(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(ChipSoundKey.SICBO_CLICK));
			// The limit is checked against the length of the displayed text, before the new digit
			// is added.
			if (mNumText.text.Length < 18)
			{
				// The digit comes from the button GameObject's name, so each name must parse as an
				// int. For example, if mNowNum is 12 and the button named "5" is tapped, the value
				// becomes 125.
				int num = int.Parse(target.name);
				mNowNum = mNowNum * 10 + num;
				displayNum();
			}
		}

		private void displayNum()
		{
			// Zero shows as an empty field rather than "0", so the field is blank after Init,
			// after ResetNumber, or after every digit is deleted.
			if (mNowNum == 0)
			{
				mNumText.text = string.Empty;
			}
			else
			{
				mNumText.text = CoinFormatter.MoneyMinus(this.mNowNum);
			}
		}

		public delegate void NumberHandler(long value);

		public NumberHandler onInputOk;

		public NumberHandler onInputClose;

		public void Init()
		{
			for (int i = 0; i < mNumberButton.Length; i++)
			{
				// Digit buttons use EventTriggerListener instead of Button.onClick, so the handler
				// receives the pressed GameObject and can read the digit from its name.
				EventTriggerListener.Get(mNumberButton[i].gameObject).onClick += touchTouchBtn;
			}
			mCloseBtn.onClick.AddListener(CloseTouchInputBtn);
			mOkBtn.onClick.AddListener(OkTouchInputBtn);
			mDeleteBtn.onClick.AddListener(delTouchInputBtn);
			// Only the text is cleared here, not mNowNum, so call ResetNumber to start a fresh
			// entry.
			mNumText.text = string.Empty;
		}

		private void delTouchInputBtn()
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(ChipSoundKey.SICBO_CLICK));
			// Integer division drops the last digit, so 125 becomes 12, and 0 stays 0.
			mNowNum = mNowNum / 10;

			// Update textview
			displayNum();
		}

		public void ResetNumber()
		{
			mNowNum = 0;

			// Update textview
			displayNum();
		}

		private void CloseTouchInputBtn()
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(ChipSoundKey.SICBO_CLICK));
			gameObject.SetActive(false);
			if (onInputClose != null)
			{
				// Closing always reports 0, whatever amount has been entered.
				onInputClose(0);
			}
		}

		private void OnDestroy()
		{
			mCloseBtn.onClick.RemoveAllListeners();
			mOkBtn.onClick.RemoveAllListeners();
			mDeleteBtn.onClick.RemoveAllListeners();
			for (int i = 0; i < mNumberButton.Length; i++)
			{
				EventTriggerListener.Get(mNumberButton[i].gameObject).onClick = null;
			}
			onInputOk = null;
			onInputClose = null;
			mCloseBtn = null;
			mOkBtn = null;
			mDeleteBtn = null;
			mNumberButton = null;
			mNumText = null;
		}
	}
}
