/*
 * Tracks and shows whether one user-bar entry is selected, as a PointGame.IUserBarItem. Select and
 * ShowSelectedColors set a shared flag and give the mark image, button image and text one fixed
 * non-white tint. ResetSelection and Deselect clear the flag, return those three to opaque white,
 * and make the first child image under the animator fully transparent. IsSelected and
 * IsSelectedState return the same flag, and both animation methods restart the "ui_quan" state.
 * Each serialized reference is null-checked first, so unassigned ones are skipped.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game5
{
    public class UIGame5UserBarItem : MonoBehaviour, PointGame.IUserBarItem
    {
        [SerializeField] private Image mButtonImage;
        [SerializeField] private Text mButtonText;
        [SerializeField] private Image mMarkImage;
        [SerializeField] private Animator mAnimator;
        /// <summary>
        /// Set true by Select and ShowSelectedColors, and false by ResetSelection and Deselect.
        /// </summary>
        private bool mIsSelected;

        public bool IsSelected()
        {
            return this.mIsSelected;
        }

        public void ResetSelection()
        {
            this.mIsSelected = false;
            if (null != this.mMarkImage)
            {
                this.mMarkImage.color = new Color(1f, 1f, 1f, 1f);
            }
            if (null != this.mButtonImage)
            {
                this.mButtonImage.color = new Color(1f, 1f, 1f, 1f);
            }
            if (null != this.mButtonText)
            {
                this.mButtonText.color = new Color(1f, 1f, 1f, 1f);
            }
            if (null != this.mAnimator)
            {
                // Requires the animator's object to have a child at index 0 that carries an Image.
                // Alpha 0 hides it while RGB stays white.
                this.mAnimator.gameObject.transform.GetChild(0).GetComponent<Image>().color = new Color(1f, 1f, 1f,
                    0f);
            }
        }

        /// <summary>
        /// Does not touch the animator child, so its alpha stays whatever the last reset left.
        /// </summary>
        public void ShowSelectedColors()
        {
            this.mIsSelected = true;
            if (null != this.mMarkImage)
            {
                this.mMarkImage.color = new Color(0.99215686f, 0.87058824f, 0.05882353f, 1f);
            }
            if (null != this.mButtonImage)
            {
                this.mButtonImage.color = new Color(0.99215686f, 0.87058824f, 0.05882353f, 1f);
            }
            if (null != this.mButtonText)
            {
                this.mButtonText.color = new Color(0.99215686f, 0.87058824f, 0.05882353f, 1f);
            }
        }

        private void OnEnable()
        {
        }

        public void PlayUiAnimation()
        {
            if (null != this.mAnimator)
            {
                // Layer 0 at normalized time 0 restarts the state from its first frame, even if it
                // is already playing.
                this.mAnimator.Play("ui_quan", 0, 0f);
            }
        }

        private void OnDisable()
        {
        }

        private void Start()
        {
        }

        public void ReplayUiAnimation()
        {
            if (null != this.mAnimator)
            {
                this.mAnimator.Play("ui_quan", 0, 0f);
            }
        }

        public void Select()
        {
            this.mIsSelected = true;
            if (null != this.mMarkImage)
            {
                this.mMarkImage.color = new Color(0.99215686f, 0.87058824f, 0.05882353f, 1f);
            }
            if (null != this.mButtonImage)
            {
                this.mButtonImage.color = new Color(0.99215686f, 0.87058824f, 0.05882353f, 1f);
            }
            if (null != this.mButtonText)
            {
                this.mButtonText.color = new Color(0.99215686f, 0.87058824f, 0.05882353f, 1f);
            }
        }

        public bool IsSelectedState()
        {
            return this.mIsSelected;
        }

        private void OnDestroy()
        {
            // With these cleared, later calls after destruction fall into the null checks and
            // change nothing.
            this.mButtonImage = null;
            this.mButtonText = null;
            this.mMarkImage = null;
            this.mAnimator = null;
        }

        public void Deselect()
        {
            this.mIsSelected = false;
            if (null != this.mMarkImage)
            {
                this.mMarkImage.color = new Color(1f, 1f, 1f, 1f);
            }
            if (null != this.mButtonImage)
            {
                this.mButtonImage.color = new Color(1f, 1f, 1f, 1f);
            }
            if (null != this.mButtonText)
            {
                this.mButtonText.color = new Color(1f, 1f, 1f, 1f);
            }
            if (null != this.mAnimator)
            {
                // Same requirement as in ResetSelection: a child at index 0 with an Image
                // component.
                this.mAnimator.gameObject.transform.GetChild(0).GetComponent<Image>().color =
                    new Color(1f, 1f, 1f, 0);
            }
        }
    }
}
