/*
 * Shows one turn-bar entry: a formatted coin amount in a text label, and a ui_quan animation
 * restarted on demand.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGame4TurnBarItem : MonoBehaviour
{
	[SerializeField]
	private Text mValueText;

	[SerializeField]
	private Animator mAnimator;

	private void OnDestroy()
	{
		mValueText = null;
		mAnimator = null;
	}

	public void PlayQuanAnimation()
	{
		if (mAnimator != null)
		{
			// Layer 0 at normalized time 0 restarts the clip from its start, even while it is
			// already playing.
			mAnimator.Play("ui_quan", 0, 0f);
		}
	}

	public void SetValue(long inValue)
	{
		if (mValueText != null)
		{
			mValueText.text = CoinFormatter.MoneyMinus(inValue);
		}
	}

	public void ReplayQuanAnimation()
	{
		if (mAnimator != null)
		{
			mAnimator.Play("ui_quan", 0, 0f);
		}
	}

	public void UpdateValueText(long inValue)
	{
		if (mValueText != null)
		{
			mValueText.text = CoinFormatter.MoneyMinus(inValue);
		}
	}
}
