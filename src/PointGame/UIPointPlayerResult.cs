/*
 * Shows and hides one player's win effects: a win label, a light background, a particle effect and
 * a special-hand image with its voice line. ShowWinResult and ShowWinResultByCode take a numeric
 * win type, turn it into localized text, and pass that text to ShowSpecialImage. SetWinVisible and
 * SetWinVisibleWithText take the text from the caller instead, and their hide branch leaves the
 * particle object as it is. HideWinEffects and ResetWinEffects turn off all four objects.
 * ToWinTypeText and ResolveWinType are static and only map a rank number to a fixed English label.
 */
using UnityEngine;

namespace PointGame
{
    public class UIPointPlayerResult : MonoBehaviour
    {
        /// <summary>
        /// These labels are plain English literals returned by ToWinTypeText and ResolveWinType.
        /// Unlike the special-hand text, they do not go through LocManager.
        /// </summary>
        public const string TYPE_WIN_SINGLE = "Winner";
        public const string TYPE_WIN_SPLIT_POT = "Split Pot Winner";
        public const string TYPE_WIN_BIG_CHIP = "Big Chip Winner";
        public const string TYPE_WIN_SIDE_POT = "Side Pot Winner";
        public const string TYPE_WIN_SPLIT_SIDE_POT = "Split Side Pot Winner";
        public const string TYPE_WIN_MAIN = "Main Pot Winner";
        public const string TYPE_WIN_SPLIT_MAIN_POT = "Split Main Pot Winner";
        /// <summary>
        /// Holds one image per special hand, picked by index in ShowSpecialImage (0 to 4), so the
        /// array needs at least five entries once every special text can arrive.
        /// </summary>
        [SerializeField] private GameObject[] mWinTextImg;
        
        [SerializeField] private GameObject mWinTextGameObject;

        /// <summary>
        /// The show methods activate and replay this particle object, but it is turned off only by
        /// HideWinEffects and ResetWinEffects, not by the hide branch of SetWinVisible.
        /// </summary>
        [SerializeField] private GameObject mWinParticale;

        /// <summary>
        /// Parent object of the mWinTextImg images. It is shown only when ShowSpecialImage receives
        /// non-empty text.
        /// </summary>
        [SerializeField] private GameObject mSpecialWinTextGo;
        
        [SerializeField] private GameObject mLightBgGo;
        
        private void Start()
        {
        }

        int mOriginalWinTextSize = -1;
        int mOriginalSpecialWinTextSize = -1;
            
        private void OnEnable()
        {
        }

        private void OnDisable()
        {
        }

        /// <summary>
        /// Each object is null-checked, so a prefab may leave any slot unassigned. This turns off
        /// the same four objects as ResetWinEffects, including the particle.
        /// </summary>
        public void HideWinEffects()
        {
            if (mWinTextGameObject != null)
            {
                mWinTextGameObject.SetActive(false);
            }
            
            if (mLightBgGo != null)
            {
                mLightBgGo.SetActive(false);
            }
            
            if (mWinParticale != null)
            {
                mWinParticale.SetActive(false);
            }

            if (mSpecialWinTextGo != null)
            {
                mSpecialWinTextGo.SetActive(false);
            }
        }

        /// <summary>
        /// 赢得特殊的文本
        /// </summary>
        private void ShowSpecialImage(string text)
        {
            // Null or empty text means there is no special hand: the container is hidden, and no
            // image or sound is shown or played.
            if (!string.IsNullOrEmpty(text))
            {
                if (mSpecialWinTextGo != null)
                {
                    mSpecialWinTextGo.SetActive(true);

                    // Every image is hidden first so that at most one stays visible. Text that
                    // matches no key leaves the container visible but empty.
                    for (int i = 0; i < mWinTextImg.Length; i++)
                    {
                        mWinTextImg[i].gameObject.SetActive(false);
                    }
                    
                    // The match compares against localized strings in the current language, so
                    // callers must pass text from LocManager.GetText with these same keys. QIUQIU
                    // maps to index 0, big series to 1, small to 2, twin to 3 and six god to 4.
                    if (text == LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_QIUQIU))
                    {
                        mWinTextImg[0].gameObject.SetActive(true);
                    }
                    else if (text == LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_BIG_SERIES))
                    {
                        mWinTextImg[1].gameObject.SetActive(true);
                    }
                    else if (text == LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_SMALL_SERIES))
                    {
                        mWinTextImg[2].gameObject.SetActive(true);
                    }
                    else if (text == LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_TWIN_SERIES))
                    {
                        mWinTextImg[3].gameObject.SetActive(true);
                    }
                    else if (text == LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_SIX_GOD))
                    {
                        mWinTextImg[4].gameObject.SetActive(true);
                    }

                    // The sound is chosen with the same string comparison. It is only reached when
                    // the container object exists.
                    PlaySpecialSound(text);
                }
            }
            else
            {
                if (mSpecialWinTextGo != null)
                {
                    mSpecialWinTextGo.SetActive(false);
                }
            }
        }
        
        /// <summary>
        /// 播放特殊语音
        /// </summary>
        private void PlaySpecialSound(string text)
        {
            // There are branches for small series, big series, twin series and six god. QIUQIU
            // text and unmatched text fall through and play nothing.
            if (text == LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_SMALL_SERIES)) {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_SMALL_SERIES));
            }
            else if (text == LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_BIG_SERIES)) {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_BI_SERIES)); 
            }
            else if (text == LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_TWIN_SERIES)) {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_TWIN_SERIES)); 
            }
            else if (text == LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_SIX_GOD)) {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_SIX_GOD)); 
            }
        }

        private void OnDestroy()
        {
            // Dropping the references makes the null checks in the other methods skip these
            // objects if a call arrives after destruction.
            mWinTextGameObject = null;
            
            mLightBgGo = null;
            
            mWinParticale = null;
            
            mSpecialWinTextGo = null;
        }

        /// <summary>
        /// 获得文本类型通过筹码值rank值
        /// </summary>
        static public string ToWinTypeText(int value)
        {
            // Ranks 1 to 7 map to the constants above; for example, 5 gives "Split Side Pot
            // Winner". Zero, negative numbers and anything above 7 fall to the default, so they
            // read as a single "Winner".
            switch (value)
            {
                case 7:
                    return TYPE_WIN_SPLIT_MAIN_POT;
                case 6:
                    return TYPE_WIN_MAIN;
                case 5:
                    return TYPE_WIN_SPLIT_SIDE_POT;
                case 4:
                    return TYPE_WIN_SIDE_POT;
                case 3:
                    return TYPE_WIN_BIG_CHIP;
                case 2:
                    return TYPE_WIN_SPLIT_POT;
                case 1:
                    return TYPE_WIN_SINGLE;
                default:
                    {
                        return TYPE_WIN_SINGLE;
                    }
            }
        }

        /// <summary>
        /// 外部显示函数
        /// </summary>
        public void ShowWinResultByCode(int type, string text=null)
        {
            // The win label and light background turn on for every type, even when no special hand
            // applies.
            if (mWinTextGameObject != null)
            {
                mWinTextGameObject.SetActive(true);
            }
            
            if (mLightBgGo != null)
            {
                mLightBgGo.SetActive(true);
            }

            string textKey = string.Empty;
             
            // The type is compared against EnumLogicDominoWinShowInfo values. Only the four series
            // and six-god cases produce text, and any other type leaves it empty, which hides the
            // special container. QIUQIU text can never come from this switch.
            switch (type)
            {
                case (int)EnumLogicDominoWinShowInfo.ECOR_BIG_SERIES:
                    textKey = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_BIG_SERIES);
                    break;
                case (int)EnumLogicDominoWinShowInfo.ECOR_SMALL_SERIES:
                    textKey = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_SMALL_SERIES);
                    break;
                case (int)EnumLogicDominoWinShowInfo.ECOR_TWIN_SERIES:
                    textKey = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_TWIN_SERIES);
                    break;
                case (int)EnumLogicDominoWinShowInfo.ECOR_SIX_GOD:
                    textKey = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_SIX_GOD);
                    break;
                default:
                    textKey = string.Empty;
                    break;
            }

            ShowSpecialImage(textKey);

            // The object is activated before Play so the particle system is live when playback
            // starts. Calling Play again on every show replays the effect.
            if (mWinParticale != null)
            {
                mWinParticale.SetActive(true);
                ParticleSystem particleSystem = mWinParticale.GetComponent<ParticleSystem>();
                if (particleSystem != null)
                {
                   particleSystem.Play(); 
                }
            }
        }

        /// <summary>
        /// 外部显示函数
        /// </summary>
        public void SetWinVisibleWithText(bool isOut, string text=null)
        {
            // Here the special image comes straight from the caller's text, so any localized label
            // matched in ShowSpecialImage can be shown, including QIUQIU. The particle is not
            // touched.
            if (isOut)
            {
                ShowSpecialImage(text);
                if (mWinTextGameObject != null)
                {
                    mWinTextGameObject.SetActive(true);
                }
                
                if (mLightBgGo != null)
                {
                    mLightBgGo.SetActive(true);
                }
            }
            else
            {
                // Hiding turns off the label, light and special container, but leaves the particle
                // object in whatever state it was.
                if (mWinTextGameObject != null)
                {
                    mWinTextGameObject.SetActive(false);
                }
                
                if (mLightBgGo != null)
                {
                    mLightBgGo.SetActive(false);
                }

                if (mSpecialWinTextGo != null)
                {
                    mSpecialWinTextGo.SetActive(false);
                }
            }
        }
        
        //---------------------------------------------------------------------------------------一下是review后公布的api------------------------------------------------------
        
        /// <summary>
        /// 隐藏
        /// </summary>
        public void ResetWinEffects()
        {
            // Turns off the same four objects, in the same order, as HideWinEffects.
            if (mWinTextGameObject != null)
            {
                mWinTextGameObject.SetActive(false);
            }
            
            if (mLightBgGo != null)
            {
                mLightBgGo.SetActive(false);
            }
            
            if (mWinParticale != null)
            {
                mWinParticale.SetActive(false);
            }

            if (mSpecialWinTextGo != null)
            {
                mSpecialWinTextGo.SetActive(false);
            }
        }
        
        /// <summary>
        /// 获得文本类型通过筹码值rank值
        /// </summary>
        public static string ResolveWinType(int type)
        {
            // Same rank-to-label mapping as ToWinTypeText, with every unknown value read as
            // "Winner".
            switch (type)
            {
                case 7:
                    return TYPE_WIN_SPLIT_MAIN_POT;
                case 6:
                    return TYPE_WIN_MAIN;
                case 5:
                    return TYPE_WIN_SPLIT_SIDE_POT;
                case 4:
                    return TYPE_WIN_SIDE_POT;
                case 3:
                    return TYPE_WIN_BIG_CHIP;
                case 2:
                    return TYPE_WIN_SPLIT_POT;
                case 1:
                    return TYPE_WIN_SINGLE;
                default:
                    {
                        return TYPE_WIN_SINGLE;
                    }
            }
        }
        
        /// <summary>
        /// 外部显示函数
        /// </summary>
        public void ShowWinResult(int type, string text=null)
        {
            // Follows the same steps as ShowWinResultByCode: label and light first, then the
            // special image from the type, then the particle replay.
            if (mWinTextGameObject != null)
            {
                mWinTextGameObject.SetActive(true);
            }
            
            if (mLightBgGo != null)
            {
                mLightBgGo.SetActive(true);
            }

            string textKey = string.Empty;
             
            switch (type)
            {
                case (int)EnumLogicDominoWinShowInfo.ECOR_BIG_SERIES:
                    textKey = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_BIG_SERIES);
                    break;
                case (int)EnumLogicDominoWinShowInfo.ECOR_SMALL_SERIES:
                    textKey = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_SMALL_SERIES);
                    break;
                case (int)EnumLogicDominoWinShowInfo.ECOR_TWIN_SERIES:
                    textKey = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_TWIN_SERIES);
                    break;
                case (int)EnumLogicDominoWinShowInfo.ECOR_SIX_GOD:
                    textKey = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_SIX_GOD);
                    break;
                default:
                    textKey = string.Empty;
                    break;
            }

            ShowSpecialImage(textKey);

            if (mWinParticale != null)
            {
                mWinParticale.SetActive(true);
                ParticleSystem particleSystem = mWinParticale.GetComponent<ParticleSystem>();
                if (particleSystem != null)
                {
                   particleSystem.Play(); 
                }
            }
        }
        
        /// <summary>
        /// 外部显示函数
        /// </summary>
        public void SetWinVisible(bool isOut, string text=null)
        {
            // Same show and hide behaviour as SetWinVisibleWithText.
            if (isOut)
            {
                ShowSpecialImage(text);
                if (mWinTextGameObject != null)
                {
                    mWinTextGameObject.SetActive(true);
                }
                
                if (mLightBgGo != null)
                {
                    mLightBgGo.SetActive(true);
                }
            
            }
            else
            {
                if (mWinTextGameObject != null)
                {
                    mWinTextGameObject.SetActive(false);
                }
                
                if (mLightBgGo != null)
                {
                    mLightBgGo.SetActive(false);
                }

                if (mSpecialWinTextGo != null)
                {
                    mSpecialWinTextGo.SetActive(false);
                }
            }
        }
    }
}
