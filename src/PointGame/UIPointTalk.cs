/*
 * Shows a chat bubble for one player, either as sized text or as a looping emotion animation, then
 * hides it after a fixed time. ShowTalkBubble and ShowTalkMessage set a real-time deadline, fill
 * the bubble, and activate the object. Update then deactivates the object once that deadline has
 * passed. An emotion's frames are found by name in the sprite array the caller passes in, and text
 * resizes the word and background rects to the text's preferred width.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{
    public class UIPointTalk : MonoBehaviour
    {
        /// <summary>
        /// This is the real-time deadline read by Update. It starts at 0, so an object that is
        /// active before any message hides itself on its first frame.
        /// </summary>
        private float showUntilTime = 0;


        #region 文本  

        [SerializeField] private Image mContentBack;
        
        [SerializeField] private Text mContentWord;
        
        [SerializeField]
        private Image mContentEmotion;
        
        #endregion

        public void ShowTalkBubble(bool isEmotion, string text, Sprite[] aSprites)
        {
            // Text stays for 3 s by default, and the emotion branch replaces this with 4 s.
            showUntilTime = Time.realtimeSinceStartup + 3;

            if (isEmotion)
            {
                showUntilTime = Time.realtimeSinceStartup + 4;
                
                mContentBack.gameObject.SetActive(false);
                mContentWord.gameObject.SetActive(false);
                mContentEmotion.gameObject.SetActive(true);

                mContentBack.rectTransform.sizeDelta = new Vector2(100, mContentBack.rectTransform.sizeDelta.y);
                Sprite mTexture = null;
                UISpriteAnimation uiSpriteAnimation = mContentEmotion.GetComponent<UISpriteAnimation>();

                var uiSpritePrefabs = new System.Collections.Generic.List<Sprite>();
                // Frames are looked up by the name text, an underscore and a two-digit number
                // starting at 01. For "smile" that is smile_01, smile_02 and so on. Collection
                // stops at the first missing number, so there are at most 99 frames, and a gap
                // cuts off any later ones.
                for (int i = 1; i < 100; i++)
                {
                    mTexture = null;	
                    for (int j = 0; j < aSprites.Length; j++)
                    {
                        if (aSprites[j].name == text + "_" + i.ToString().PadLeft(2, '0'))
                        {
                            mTexture = aSprites[j];
                            break;
                        }
                    }

                    if (mTexture != null)
                    {
                        uiSpritePrefabs.Add(mTexture);
                    }
                    else
                    {
                        break;
                    }
                }
                
                // With no frames found, the image keeps its previous sprite while the animation
                // receives an empty frame list.
                if (uiSpritePrefabs.Count>0) mContentEmotion.sprite = uiSpritePrefabs[0];
                uiSpriteAnimation.SpriteFrames = uiSpritePrefabs;
                uiSpriteAnimation.Loop = true;
                // The emotion loops at 6 frames per second until the bubble hides.
                uiSpriteAnimation.FPS = 6;
                uiSpriteAnimation.Begin(false);
            }
            else
            {
                mContentBack.gameObject.SetActive(true);
                mContentWord.gameObject.SetActive(true);
                mContentEmotion.gameObject.SetActive(false);

                mContentWord.text = text;
                // The background width is 30 plus three quarters of the text's preferred width.
                // For a preferred width of 200, that gives 150, so the word rect becomes 201 and
                // the background 180.
                float _width = mContentWord.preferredWidth * 0.75f;
                if (_width > 70)
                {
                    mContentWord.GetComponent<RectTransform>().sizeDelta = new Vector2(mContentWord.preferredWidth+1,mContentWord.GetComponent<RectTransform>().sizeDelta.y);
					mContentBack.GetComponent<RectTransform>().sizeDelta = new Vector2(30+_width, mContentBack.GetComponent<RectTransform>().sizeDelta.y);
                }
                else
                {
					// Text narrower than about 93 preferred units, where three quarters of that is
					// 70 or less, gets a fixed width of 100 for both the word and the background.
					mContentWord.GetComponent<RectTransform>().sizeDelta = new Vector2(100,mContentWord.GetComponent<RectTransform>().sizeDelta.y);
					mContentBack.GetComponent<RectTransform>().sizeDelta = new Vector2(100, mContentBack.GetComponent<RectTransform>().sizeDelta.y);
                }
            }
            // Activating the object last restarts Update, which then checks against the deadline
            // set above.
            gameObject.SetActive(true);
        }


        private void Update()
        {
            // Update runs only while the object is active, so a hidden bubble uses no checks until
            // the next message.
            if (Time.realtimeSinceStartup > showUntilTime)
            {
                gameObject.SetActive(false);
            }
        }
        
        //---------------------------------------------------------------------------------------一下是review后公布的api------------------------------------------------------
        
        public void ShowTalkMessage(bool isEmotion, string text, Sprite[] aSprites)
        {
            // Same behaviour as ShowTalkBubble: 3 s for text and 4 s for an emotion, the same
            // frame-name search, and the same sizing rules.
            showUntilTime = Time.realtimeSinceStartup + 3;

            if (isEmotion)
            {
                showUntilTime = Time.realtimeSinceStartup + 4;
                
                mContentBack.gameObject.SetActive(false);
                mContentWord.gameObject.SetActive(false);
                mContentEmotion.gameObject.SetActive(true);

                mContentBack.rectTransform.sizeDelta = new Vector2(100, mContentBack.rectTransform.sizeDelta.y);
                Sprite mTexture = null;
                UISpriteAnimation uiSpriteAnimation = mContentEmotion.GetComponent<UISpriteAnimation>();

                var uiSpritePrefabs = new System.Collections.Generic.List<Sprite>();
                for (int i = 1; i < 100; i++)
                {
                    mTexture = null;	
                    for (int j = 0; j < aSprites.Length; j++)
                    {
                        if (aSprites[j].name == text + "_" + i.ToString().PadLeft(2, '0'))
                        {
                            mTexture = aSprites[j];
                            break;
                        }
                    }

                    if (mTexture != null)
                    {
                        uiSpritePrefabs.Add(mTexture);
                    }
                    else
                    {
                        break;
                    }
                }
                
                if (uiSpritePrefabs.Count>0) mContentEmotion.sprite = uiSpritePrefabs[0];
                uiSpriteAnimation.SpriteFrames = uiSpritePrefabs;
                uiSpriteAnimation.Loop = true;
                uiSpriteAnimation.FPS = 6;
                uiSpriteAnimation.Begin(false);
            }
            else
            {
                mContentBack.gameObject.SetActive(true);
                mContentWord.gameObject.SetActive(true);
                mContentEmotion.gameObject.SetActive(false);

                mContentWord.text = text;
                float _width = mContentWord.preferredWidth * 0.75f;
                if (_width > 70)
                {
                    mContentWord.GetComponent<RectTransform>().sizeDelta = new Vector2(mContentWord.preferredWidth+1,mContentWord.GetComponent<RectTransform>().sizeDelta.y);
					mContentBack.GetComponent<RectTransform>().sizeDelta = new Vector2(30+_width, mContentBack.GetComponent<RectTransform>().sizeDelta.y);
                }
                else
                {
					mContentWord.GetComponent<RectTransform>().sizeDelta = new Vector2(100,mContentWord.GetComponent<RectTransform>().sizeDelta.y);
					mContentBack.GetComponent<RectTransform>().sizeDelta = new Vector2(100, mContentBack.GetComponent<RectTransform>().sizeDelta.y);
                }
            }
            gameObject.SetActive(true);
        }
    }
}
