/*
 * Tints one user bar item's mark image, button image and button text to show it as selected or
 * unselected, and can restart an animation. A private flag records the last selection call, and
 * both query methods report it. Each component reference is optional and is skipped when
 * unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{
    public class UIPointUserBarItem : MonoBehaviour, IUserBarItem
    {
        [SerializeField] Image mButtonImage;
        [SerializeField] Text mButtonText;
        [SerializeField] Image mMarkImage;
        [SerializeField] Animator mAnimator;
        /// <summary>
        /// Tint that Select and SelectAll apply to every assigned component. The defaults are
        /// serialized, so a value set on the prefab or in the Inspector takes precedence.
        /// </summary>
        [SerializeField] Color m_SelectCol = new Color(253f / 255f, 222f / 255f, 15f / 255f, 1f);
        [SerializeField] Color m_UnSelectCol = new Color(255f / 255f, 255f / 255f, 255f / 255f, 1f);

        /// <summary>
        /// Starts false and changes only through the four select and deselect methods, so an item
        /// that was never selected reports false.
        /// </summary>
        bool mIsSelected = false;


        public void Deselect()
        {
            mIsSelected = false;
            if (mMarkImage != null)
            {

                mMarkImage.color = m_UnSelectCol;
            }
            if (mButtonImage != null)
            {
                mButtonImage.color = m_UnSelectCol;
            }
            if (mButtonText != null)
            {
                mButtonText.color = m_UnSelectCol;
            }

            if (mAnimator != null)
            {
                // Sets the alpha of the first child of the animator's object to 0, making it fully
                // transparent. That child must exist and carry an Image, or this line throws.
                // Select and SelectAll do not set this colour back.
                mAnimator.gameObject.transform.GetChild(0).GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
            }
        }

        public void PlayAnimation()
        {
            if (mAnimator != null)
            {
                // Starts state ui_quan on layer 0 at normalized time 0, so a call during playback
                // restarts it from the beginning.
                mAnimator.Play("ui_quan", 0, 0f);
            }
        }

        void OnEnable()
        {

        }

        void OnDestroy()
        {
            // Drops the references to the serialized components when the object is destroyed.
            mButtonImage = null;
            mButtonText = null;
            mMarkImage = null;
            mAnimator = null;
        }

        void OnDisable()
        {

        }

        public bool IsSelected()
        {
            return mIsSelected;
        }

        public void DeselectAll()
        {
            mIsSelected = false;
            if (mMarkImage != null)
            {
                mMarkImage.color = m_UnSelectCol;
            }
            if (mButtonImage != null)
            {
                mButtonImage.color = m_UnSelectCol;
            }
            if (mButtonText != null)
            {
                mButtonText.color = m_UnSelectCol;
            }

            if (mAnimator != null)
            {
                mAnimator.gameObject.transform.GetChild(0).GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
            }
        }

        public void Select()
        {
            mIsSelected = true;
            if (mMarkImage != null)
            {
                mMarkImage.color = m_SelectCol;
            }
            if (mButtonImage != null)
            {
                mButtonImage.color = m_SelectCol;
            }
            if (mButtonText != null)
            {
                mButtonText.color = m_SelectCol;
            }
        }

        public void SelectAll()
        {
            mIsSelected = true;
            if (mMarkImage != null)
            {
                mMarkImage.color = m_SelectCol;
            }
            if (mButtonImage != null)
            {
                mButtonImage.color = m_SelectCol;
            }
            if (mButtonText != null)
            {
                mButtonText.color = m_SelectCol;
            }
        }

        public void PlayAnimationForced()
        {
            if (mAnimator != null)
            {
                mAnimator.Play("ui_quan", 0, 0f);
            }
        }

        /// <summary>
        /// Returns the same flag as IsSelected.
        /// </summary>
        public bool IsChosen()
        {
            return mIsSelected;
        }

        void Start()
        {
        }
    }
}
