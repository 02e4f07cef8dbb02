/*
 * Shows one selectable entry in a bar: selecting it sets a flag and tints its mark image, button
 * image and text with one shared colour, and deselecting clears the flag and sets all three back
 * to opaque white. It can also restart a ring animation on its Animator. Select and Highlight
 * behave the same, as do Deselect and ResetColors.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGame4UserBarItem : MonoBehaviour
{
	[SerializeField]
	private Image mButtonImage;

	[SerializeField]
	private Text mButtonText;

	[SerializeField]
	private Image mMarkImage;

	[SerializeField]
	private Animator mAnimator;

	/// <summary>
	/// Changes only together with the tints, so it reports whichever selecting or clearing method
	/// ran last.
	/// </summary>
	private bool mIsSelected;

	public void PlayRingAnimation()
	{
		if (mAnimator != null)
		{
			// Layer 0 and normalized time 0 restart the state from its first frame, even if it is
			// already playing.
			mAnimator.Play("ui_quan", 0, 0f);
		}
	}

	private void Start()
	{
	}

	private void OnEnable()
	{
	}

	public void ResetColors()
	{
		mIsSelected = false;
		// Each reference is checked on its own, so an item missing a part still updates the others
		// and the flag.
		if (mMarkImage != null)
		{
			mMarkImage.color = new Color(1f, 1f, 1f, 1f);
		}
		if (mButtonImage != null)
		{
			mButtonImage.color = new Color(1f, 1f, 1f, 1f);
		}
		if (mButtonText != null)
		{
			mButtonText.color = new Color(1f, 1f, 1f, 1f);
		}
	}

	public bool IsSelected()
	{
		return mIsSelected;
	}

	public void Deselect()
	{
		mIsSelected = false;
		if (mMarkImage != null)
		{
			// White at full alpha leaves the graphic's own colours unchanged, because Unity
			// multiplies it by this colour.
			mMarkImage.color = new Color(1f, 1f, 1f, 1f);
		}
		if (mButtonImage != null)
		{
			mButtonImage.color = new Color(1f, 1f, 1f, 1f);
		}
		if (mButtonText != null)
		{
			mButtonText.color = new Color(1f, 1f, 1f, 1f);
		}
	}

	private void OnDisable()
	{
	}

	private void OnDestroy()
	{
		mButtonImage = null;
		mButtonText = null;
		mMarkImage = null;
		mAnimator = null;
	}

	public void Select()
	{
		mIsSelected = true;
		if (mMarkImage != null)
		{
			// Alpha stays at 1, so only the hue changes between the selected and cleared states.
			mMarkImage.color = new Color(0.99215686f, 0.87058824f, 0.05882353f, 1f);
		}
		if (mButtonImage != null)
		{
			mButtonImage.color = new Color(0.99215686f, 0.87058824f, 0.05882353f, 1f);
		}
		if (mButtonText != null)
		{
			mButtonText.color = new Color(0.99215686f, 0.87058824f, 0.05882353f, 1f);
		}
	}

	public bool IsItemSelected()
	{
		return mIsSelected;
	}

	public void ReplayRingAnimation()
	{
		if (mAnimator != null)
		{
			mAnimator.Play("ui_quan", 0, 0f);
		}
	}

	public void Highlight()
	{
		mIsSelected = true;
		if (mMarkImage != null)
		{
			mMarkImage.color = new Color(0.99215686f, 0.87058824f, 0.05882353f, 1f);
		}
		if (mButtonImage != null)
		{
			mButtonImage.color = new Color(0.99215686f, 0.87058824f, 0.05882353f, 1f);
		}
		if (mButtonText != null)
		{
			mButtonText.color = new Color(0.99215686f, 0.87058824f, 0.05882353f, 1f);
		}
	}
}
