/*
 * Shows a timed popup that holds either a text message or a sprite, then hides itself when the
 * time runs out. Each show method activates the GameObject, sets the ShowTime deadline from
 * Time.realtimeSinceStartup and sets IsShow, and Update deactivates the object once that deadline
 * passes, so Time.timeScale does not affect the timing. Hide and Dismiss end it early.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameBD
{
	public class UIGameBDPrompt : MonoBehaviour
	{
		[SerializeField] private Text mInfoText;

		[SerializeField] private Image mInfoImg;

		/// <summary>
		/// Absolute deadline in real seconds; shown at 10.0 with the default 2 gives 12.0, and the
		/// first Update at or after 12.0 hides the popup.
		/// </summary>
		private float ShowTime;

		private float UpdateTime;

		private bool IsShow;

		private bool IsSprite;

		private void OnDestroy ()
		{
			mInfoText = null;
			mInfoImg = null;
		}

		public void Hide ()
		{
			IsShow = false;
			base.gameObject.SetActive (false);
		}

		private void FitBackgroundToText ()
		{
			// Background width is the text's preferred width plus 100 padding with a fixed height
			// of 40, so text preferring 180 gives a 280 by 40 background.
			float x = mInfoText.preferredWidth + 100f;
			float y = 40f;
			mInfoImg.GetComponent<RectTransform> ().sizeDelta = new Vector2 (x, y);
		}

		public void ShowSprite (Sprite sprite, float duration = 2f)
		{
			// Index 0 is the text's own RectTransform, so index 1 is its nearest ancestor's, whose
			// size is zeroed.
			mInfoText.GetComponentsInParent<RectTransform> () [1].sizeDelta = new Vector2 (0f, 0f);
			base.gameObject.SetActive (true);
			mInfoText.text = string.Empty;
			mInfoImg.sprite = sprite;
			mInfoImg.SetNativeSize ();
			mInfoImg.gameObject.SetActive (true);
			UpdateTime = 0f;
			ShowTime = Time.realtimeSinceStartup + duration;
			IsShow = true;
			IsSprite = true;
			var tf = transform.GetChild (0).GetComponent<RectTransform>();
			tf.sizeDelta = new Vector2 (mInfoImg.rectTransform.sizeDelta.x, mInfoImg.rectTransform.sizeDelta.y);
			float num = 1f;
			// The shrink compounds: num drops by 0.1 each pass and multiplies the current size, so
			// a 1000 wide sprite in a 600 wide root goes 900, 720, 504 and then stops.
			while (tf.sizeDelta.x > transform.GetComponent<RectTransform> ().sizeDelta.x) {
				num -= 0.1f;
				tf.sizeDelta = new Vector2 (tf.sizeDelta.x * num, tf.sizeDelta.y * num);
				mInfoImg.rectTransform.sizeDelta = new Vector2 (mInfoImg.rectTransform.sizeDelta.x * num, mInfoImg.rectTransform.sizeDelta.y * num);
			}
		}

		private void Update ()
		{
			if (IsShow) {
				if (ShowTime > Time.realtimeSinceStartup) {
					if (UpdateTime <= Time.realtimeSinceStartup) {
						UpdateTime = Time.realtimeSinceStartup + 0.5f;
					}
				} else {
					// Deactivating the object also stops further Update calls until a show method
					// runs again.
					base.gameObject.SetActive (false);
					IsShow = false;
				}
			}
		}

		public void Dismiss ()
		{
			IsShow = false;
			base.gameObject.SetActive (false);
		}

		/// <summary>
		/// Reuses mInfoImg as the background, which FitBackgroundToText sizes to the message.
		/// </summary>
		public void ShowText (string message, float duration = 2f)
		{
			base.gameObject.SetActive (true);
			mInfoText.text = message;
			UpdateTime = 0f;
			ShowTime = Time.realtimeSinceStartup + duration;
			IsShow = true;
			IsSprite = false;
			FitBackgroundToText ();
		}

		/// <summary>
		/// Runs the same steps as ShowSprite.
		/// </summary>
		public void ShowSpriteFitted (Sprite sprite, float duration = 2f)
		{
			mInfoText.GetComponentsInParent<RectTransform> () [1].sizeDelta = new Vector2 (0f, 0f);
			base.gameObject.SetActive (true);
			mInfoText.text = string.Empty;
			mInfoImg.sprite = sprite;
			mInfoImg.SetNativeSize ();
			mInfoImg.gameObject.SetActive (true);
			UpdateTime = 0f;
			ShowTime = Time.realtimeSinceStartup + duration;
			IsShow = true;
			IsSprite = true;
			var tf = transform.GetChild (0).GetComponent<RectTransform>();
			tf.sizeDelta = new Vector2 (mInfoImg.rectTransform.sizeDelta.x, mInfoImg.rectTransform.sizeDelta.y);
			float num = 1f;
			while (tf.sizeDelta.x > transform.GetComponent<RectTransform> ().sizeDelta.x) {
				num -= 0.1f;
				tf.sizeDelta = new Vector2 (tf.sizeDelta.x * num, tf.sizeDelta.y * num);
				mInfoImg.rectTransform.sizeDelta = new Vector2 (mInfoImg.rectTransform.sizeDelta.x * num, mInfoImg.rectTransform.sizeDelta.y * num);
			}
		}

		/// <summary>
		/// Runs the same steps as ShowText.
		/// </summary>
		public void ShowMessage (string message, float duration = 2f)
		{
			base.gameObject.SetActive (true);
			mInfoText.text = message;
			UpdateTime = 0f;
			ShowTime = Time.realtimeSinceStartup + duration;
			IsShow = true;
			IsSprite = false;
			FitBackgroundToText ();
		}
	}
}
