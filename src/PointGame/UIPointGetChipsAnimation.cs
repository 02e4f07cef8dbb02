/*
 * Plays a chip-gain effect. The chip image jumps to a target transform and shows the amount, then
 * slides back to its resting spot over 1.5 seconds. After that it hides and the player's chip
 * display is updated. The resting spot is read on first use and reused. A player id stored at the
 * start guards the final update. Play and PlayChipsAnimation run the same steps.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{
	public class UIPointGetChipsAnimation : MonoBehaviour
	{
		[SerializeField]
		private Transform mFather;

		[SerializeField]
		private Transform mTargetTrans;

		[SerializeField]
		private Image mRootImage;

		[SerializeField]
		private Text mChipsText;

		[SerializeField]
		private Text mRealChipsText;

		private string mPlayerId = string.Empty;

		private Vector3 mInitPos = Vector3.zero;

		/// <summary>
		/// Sets the label width to its preferred text width plus one unit and keeps its height, so
		/// each new amount fits.
		/// </summary>
		private void ResetChipsTextOffsetPos()
		{
			mChipsText.GetComponent<RectTransform>().sizeDelta = new Vector2(mChipsText.preferredWidth + 1, mChipsText.GetComponent<RectTransform>().sizeDelta.y);
		}

		private void OnDestroy()
		{
			mTargetTrans = null;
			mRootImage = null;
			mChipsText = null;
		}

		private void Start()
		{
		}

		public void PlayChipsAnimation(long _chips, long _showchips, UIPointPlayerPoker _player)
        {
            mPlayerId = _player.GetPlayerShortID();
            // Reparents under mFather only when not already inside it. IsChildOf also counts
            // deeper descendants as inside.
            if (!base.transform.IsChildOf(mFather))
            {
                base.GetComponent<RectTransform>().SetParent(mFather);
            }

            // Vector3.zero marks the resting spot as not yet read. Later calls reuse the stored
            // value, so a call that overlaps a running tween does not read the image's mid-flight
            // position.
            if (mInitPos == Vector3.zero)
            {
                mInitPos = mRootImage.transform.position;
            }

            mRootImage.transform.position = mTargetTrans.position;
            mChipsText.text = CoinFormatter.MoneyMinus(_chips);
            ResetChipsTextOffsetPos();
            mRootImage.gameObject.SetActive(value: true);
            // OutQuad easing moves the image fast at first and slows it near the end point.
            mRootImage.rectTransform.DOMove(mInitPos, 1.5f).SetEase(Ease.OutQuad).OnComplete(delegate
            {
                mRootImage.gameObject.SetActive(value: false);
                mRootImage.transform.position = mInitPos;
                // A later call on this component overwrites mPlayerId. An earlier tween whose
                // player's short id no longer matches therefore skips its update.
                if (_player.GetPlayerShortID() == mPlayerId)
                {
                    // The player display gets _showchips, while the floating label showed _chips.
                    _player.UpdatePlayerPokerChip(_showchips, false);
                }
            });
        }

        /// <summary>
        /// Runs the same steps as PlayChipsAnimation, with val and _showval in the roles of _chips
        /// and _showchips.
        /// </summary>
        public void Play(long val, long _showval, UIPointPlayerPoker _player)
		{
            mPlayerId = _player.GetPlayerShortID();
            if (!base.transform.IsChildOf(mFather))
			{
				base.GetComponent<RectTransform>().SetParent(mFather);
			}

			if (mInitPos == Vector3.zero)
			{
				mInitPos = mRootImage.transform.position;
			}

			mRootImage.transform.position = mTargetTrans.position;
			mChipsText.text = CoinFormatter.MoneyMinus(val);
			ResetChipsTextOffsetPos();
			mRootImage.gameObject.SetActive(value: true);
			mRootImage.rectTransform.DOMove(mInitPos, 1.5f).SetEase(Ease.OutQuad).OnComplete(delegate
			{
				mRootImage.gameObject.SetActive(value: false);
				mRootImage.transform.position = mInitPos;
				if (_player.GetPlayerShortID() == mPlayerId)
				{
                    _player.UpdatePlayerPokerChip(_showval, false);
                }
			});
		}
	}
}
