/*
 * Shows a timed toast holding either text or a sprite. ShowText and ShowSpriteMessage turn it on,
 * set the content and store a deadline in real time, so pausing or changing timeScale does not
 * shorten it. While IsShow is true, Update calls UpdatePrompt at most every half second until the
 * deadline, then deactivates the toast. HidePrompt ends it early.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

namespace Game13
{
	public class UIGame13Prompt : MonoBehaviour
	{
		[SerializeField]
		private Text mInfoText;
		
		[SerializeField]
		private Image mInfoImg;
		
		private float ShowTime;
		
		private float UpdateTime;
		
		private bool IsShow;
		
		private bool IsSprite;
		
		public void ShowSpriteMessage(Sprite PromptSprite, float PromptTimer = 2f)
		{
			base.gameObject.SetActive(true);
			// GetComponentsInParent includes the text itself at index 0, so index 1 is the nearest
			// ancestor RectTransform. That ancestor is the background sized by UpdatePrompt.
			this.mInfoText.GetComponentsInParent<RectTransform>()[1].sizeDelta = new Vector2(0f, 0f);
			this.mInfoText.text = string.Empty;
			this.mInfoImg.sprite = PromptSprite;
			this.mInfoImg.SetNativeSize();
			this.mInfoImg.gameObject.SetActive(true);
			// Resetting this to zero makes the next Update call UpdatePrompt at once.
			this.UpdateTime = 0f;
			this.ShowTime = Time.realtimeSinceStartup + PromptTimer;
			this.IsShow = true;
			this.IsSprite = true;
			RectTransform component = base.transform.GetChild(0).GetComponent<RectTransform>();
			component.sizeDelta = new Vector2(this.mInfoImg.rectTransform.sizeDelta.x, this.mInfoImg.rectTransform.sizeDelta.y);
			float num = 1f;
			// The factor drops by 0.1 on each pass and multiplies the sizes it already shrank. A
			// width of 1000 against a limit of 600 goes 900, then 720, then 504, and stops there.
			while (component.sizeDelta.x > base.transform.GetComponent<RectTransform>().sizeDelta.x)
			{
				num -= 0.1f;
				component.sizeDelta = new Vector2(component.sizeDelta.x * num, component.sizeDelta.y * num);
				this.mInfoImg.rectTransform.sizeDelta = new Vector2(this.mInfoImg.rectTransform.sizeDelta.x * num, this.mInfoImg.rectTransform.sizeDelta.y * num);
			}
		}
		
		private void Update()
		{
			if (this.IsShow)
			{
			    if (ShowTime > Time.realtimeSinceStartup)
			    {
			        // This throttles resizing to once every 0.5 seconds of real time.
			        if (UpdateTime <= Time.realtimeSinceStartup)
			        {
			            UpdatePrompt();
			            UpdateTime = Time.realtimeSinceStartup + 0.5f;
			        }
			    }
			    else
			    {
			        base.gameObject.SetActive(false);
			        IsShow = false;
			    }
			}
		}
		
		private void OnDestroy()
		{
			this.mInfoText = null;
			this.mInfoImg = null;
		}
		
		public void ShowText(string PromptText, float PromptTimer = 2f)
		{
			base.gameObject.SetActive(true);
			Debug.Log(this.mInfoText.transform.parent.gameObject);
			RectTransform[] componentsInParent = this.mInfoText.GetComponentsInParent<RectTransform>();
			Debug.Log("rtfs : " + componentsInParent.Length);
			for (int i = 0; i < componentsInParent.Length; i++)
			{
				Debug.Log(componentsInParent[i].ToString() + " '''''  ");
			}
			// The background is collapsed until the first UpdatePrompt measures the new text.
			this.mInfoText.GetComponentsInParent<RectTransform>()[1].sizeDelta = new Vector2(0f, 0f);
			this.mInfoText.text = PromptText;
			this.mInfoImg.gameObject.SetActive(false);
			this.UpdateTime = 0f;
			this.ShowTime = Time.realtimeSinceStartup + PromptTimer;
			this.IsShow = true;
			this.IsSprite = false;
		}
		
		/// <summary>
		/// Sizes the text background in text mode only. The width is the preferred width plus 100
		/// and the height starts at 40. When that width exceeds the toast width minus 10, the width
		/// is capped and the height grows by rows. For example, 1000 against a cap of 590 gives a
		/// quotient of 1 and a remainder, so the height is 40 × 3 = 120.
		/// </summary>
		private void UpdatePrompt()
		{
			if (!this.IsSprite)
			{
				float num = this.mInfoText.preferredWidth + 100f;
				float num2 = 40f;
				float num3 = base.GetComponent<RectTransform>().sizeDelta.x - 10f;
				if (num3 < num)
				{
					int num4 = (int)(num / num3);
					if (num % num3 == 0f)
					{
						num = num3;
						num2 *= (float)(num4 + 1);
					}
					else
					{
						num = num3;
						num2 *= (float)(num4 + 2);
					}
				}
				this.mInfoText.GetComponentsInParent<RectTransform>()[1].sizeDelta = new Vector2(num, num2);
			}
		}
		
		public void HidePrompt()
		{
			this.IsShow = false;
			base.gameObject.SetActive(false);
		}
	}
}
