/*
 * Shows a player's chat bubble holding either a text message or a looping emotion animation, then
 * hides it after a fixed real-time delay. Each show call sets a deadline in showUntilTime, and
 * Update deactivates the object once that deadline passes. Text bubbles are resized from the
 * text's preferred width. Emotion frames are collected from a sprite array by name and handed to a
 * UISpriteAnimation.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Game5
{
	public class UIGame5Talk : MonoBehaviour
	{
		/// <summary>
		/// Deadline in Time.realtimeSinceStartup seconds, which keeps running when timeScale is 0;
		/// a new show call replaces it, so the bubble stays up for the most recent message.
		/// </summary>
		private float showUntilTime;

		[SerializeField]
		private Image mContentBack;

		[SerializeField]
		private Text mContentWord;

		[SerializeField]
		private Image mContentEmotion;

		/// <summary>
		/// Text stays for 3 seconds and an emotion for 4. It needs mContentEmotion to carry a
		/// UISpriteAnimation and emotionSprites to be non-null when isEmotion is true.
		/// </summary>
		public void ShowTalkBubble(bool isEmotion, string content, Sprite[] emotionSprites)
		{
			showUntilTime = Time.realtimeSinceStartup + 3f;
			if(isEmotion)
			{
				showUntilTime = Time.realtimeSinceStartup + 4f;
				mContentBack.gameObject.SetActive(false);
				mContentWord.gameObject.SetActive(false);
				mContentEmotion.gameObject.SetActive(true);
				// Resets the hidden background to the 100 width used by short text.
				mContentBack.rectTransform.sizeDelta = new Vector2(100f, mContentBack.rectTransform.sizeDelta.y);
				Sprite frame = null;
				UISpriteAnimation animation = mContentEmotion.GetComponent<UISpriteAnimation>();
				List<Sprite> frames = new List<Sprite>();
				// Frames are named content plus "_" plus a two-digit index. For content "a" it
				// looks for "a_01", "a_02" and so on up to "a_99", and stops at the first missing
				// index, so "a_01", "a_02", "a_04" yields two frames.
				for(int frameIndex = 1; frameIndex < 100; frameIndex++)
				{
					frame = null;
					for(int spriteIndex = 0; spriteIndex < emotionSprites.Length; spriteIndex++)
						if(emotionSprites[spriteIndex].name == content + "_" + frameIndex.ToString().PadLeft(2, '0'))
						{
							frame = emotionSprites[spriteIndex];
							break;
						}
					if(frame != null) frames.Add(frame);
					else break;
				}
				// With no frames found the previous sprite stays on the image and the animation
				// gets an empty list.
				if(frames.Count > 0) mContentEmotion.sprite = frames[0];
				animation.SpriteFrames = frames;
				animation.Loop = true;
				animation.FPS = 6f;
				animation.Begin(false);
			}
			else
			{
				mContentBack.gameObject.SetActive(true);
				mContentWord.gameObject.SetActive(true);
				mContentEmotion.gameObject.SetActive(false);
				mContentWord.text = content;
				// Wide text sizes the label to its full preferred width plus 1 and the background
				// to 30 plus 0.75 of that width. For example, preferredWidth 120 gives 90, which
				// is over 70, so the label becomes 121 wide and the background 120; preferredWidth
				// 80 gives 60, so both become 100.
				float textWidth = mContentWord.preferredWidth * 0.75f;
				if(textWidth > 70f)
				{
					mContentWord.GetComponent<RectTransform>().sizeDelta = new Vector2(mContentWord.preferredWidth + 1f, mContentWord.GetComponent<RectTransform>().sizeDelta.y);
					mContentBack.GetComponent<RectTransform>().sizeDelta = new Vector2(30f + textWidth, mContentBack.GetComponent<RectTransform>().sizeDelta.y);
				}
				else
				{
					mContentWord.GetComponent<RectTransform>().sizeDelta = new Vector2(100f, mContentWord.GetComponent<RectTransform>().sizeDelta.y);
					mContentBack.GetComponent<RectTransform>().sizeDelta = new Vector2(100f, mContentBack.GetComponent<RectTransform>().sizeDelta.y);
				}
			}
			// Activating the object also lets Update run, which is what hides it later.
			base.gameObject.SetActive(true);
		}

		/// <summary>
		/// Deactivates the object once the deadline passes, after which Update stops running until
		/// the next show call.
		/// </summary>
		private void Update()
		{
			if(Time.realtimeSinceStartup > showUntilTime) base.gameObject.SetActive(false);
		}

		/// <summary>
		/// Same steps, timings and sizing as ShowTalkBubble.
		/// </summary>
		public void ShowTalkMessage(bool isEmotion, string content, Sprite[] emotionSprites)
		{
			showUntilTime = Time.realtimeSinceStartup + 3f;
			if(isEmotion)
			{
				showUntilTime = Time.realtimeSinceStartup + 4f;
				mContentBack.gameObject.SetActive(false);
				mContentWord.gameObject.SetActive(false);
				mContentEmotion.gameObject.SetActive(true);
				mContentBack.rectTransform.sizeDelta = new Vector2(100f, mContentBack.rectTransform.sizeDelta.y);
				Sprite frame = null;
				UISpriteAnimation animation = mContentEmotion.GetComponent<UISpriteAnimation>();
				List<Sprite> frames = new List<Sprite>();
				for(int frameIndex = 1; frameIndex < 100; frameIndex++)
				{
					frame = null;
					for(int spriteIndex = 0; spriteIndex < emotionSprites.Length; spriteIndex++)
						if(emotionSprites[spriteIndex].name == content + "_" + frameIndex.ToString().PadLeft(2, '0'))
						{
							frame = emotionSprites[spriteIndex];
							break;
						}
					if(frame != null) frames.Add(frame);
					else break;
				}
				if(frames.Count > 0) mContentEmotion.sprite = frames[0];
				animation.SpriteFrames = frames;
				animation.Loop = true;
				animation.FPS = 6f;
				animation.Begin(false);
			}
			else
			{
				mContentBack.gameObject.SetActive(true);
				mContentWord.gameObject.SetActive(true);
				mContentEmotion.gameObject.SetActive(false);
				mContentWord.text = content;
				float textWidth = mContentWord.preferredWidth * 0.75f;
				if(textWidth > 70f)
				{
					mContentWord.GetComponent<RectTransform>().sizeDelta = new Vector2(mContentWord.preferredWidth + 1f, mContentWord.GetComponent<RectTransform>().sizeDelta.y);
					mContentBack.GetComponent<RectTransform>().sizeDelta = new Vector2(30f + textWidth, mContentBack.GetComponent<RectTransform>().sizeDelta.y);
				}
				else
				{
					mContentWord.GetComponent<RectTransform>().sizeDelta = new Vector2(100f, mContentWord.GetComponent<RectTransform>().sizeDelta.y);
					mContentBack.GetComponent<RectTransform>().sizeDelta = new Vector2(100f, mContentBack.GetComponent<RectTransform>().sizeDelta.y);
				}
			}
			base.gameObject.SetActive(true);
		}
	}
}
