using UnityEngine;

namespace Evrolia
{
    /// <summary>
    /// The sprite animations over the Five Dragons reels: one column animation per reel (a reel
    /// stopping, a winning line through it), the win display ("lottery") over the reels, the
    /// lotus of the free game, the red envelopes, the free game's win effect and the jackpot
    /// animation. Each is a child object that is shown while it plays.
    /// </summary>
    internal sealed class UIGame17FrameAnimation : MonoBehaviour
    {
        internal enum FrameAnimationKind
        {
            None,
            /// <summary>A reel has stopped.</summary>
            ReelStop,
            /// <summary>A winning line runs through the reel.</summary>
            WinLine,
        }

        /// <summary>One column animation per reel.</summary>
        [SerializeField] private GameObject[] m_ColumnAniRoots;
        /// <summary>The win display over the reels.</summary>
        [SerializeField] private GameObject m_LotteryRoot;
        [SerializeField] private GameObject m_LianhuaAniRoot;
        [SerializeField] private GameObject m_RedBagAniRoot;
        [SerializeField] private GameObject m_FreeWinEffectRoot;
        [SerializeField] private GameObject m_JackpotAniRoot;

        /// <summary>How long the red envelopes fly before their animation hides again.</summary>
        private float _redBagHideTime = -1f;

        /// <summary>The lotus animation of the free game.</summary>
        internal void Show(bool show)
        {
            SetActive(m_LianhuaAniRoot, show);
        }

        /// <summary>Hides the win display at once (the spin button during the settlement).</summary>
        internal void ForceHideScrollLottery()
        {
            SetActive(m_LotteryRoot, false);
            SetActive(m_FreeWinEffectRoot, false);
        }

        internal void PlayRedBagAni()
        {
            SetActive(m_RedBagAniRoot, true);
            _redBagHideTime = Time.time + GameTiming.MediumDelay;
        }

        /// <summary>
        /// Plays the column animation of one reel; false when there is none to play (no such reel,
        /// or kind None).
        /// </summary>
        internal bool ShowRhomusAni(int reelIndex, FrameAnimationKind kind)
        {
            if (kind == FrameAnimationKind.None || m_ColumnAniRoots == null || reelIndex < 0 || reelIndex >= m_ColumnAniRoots.Length || m_ColumnAniRoots[reelIndex] == null)
            {
                return false;
            }
            m_ColumnAniRoots[reelIndex].SetActive(true);
            return true;
        }

        /// <summary>Stops every column animation.</summary>
        internal void StopRhomusAnim()
        {
            if (m_ColumnAniRoots == null)
            {
                return;
            }
            foreach (GameObject column in m_ColumnAniRoots)
            {
                SetActive(column, false);
            }
        }

        /// <summary>Shows the win display for the winning lines from the first to the last.</summary>
        internal void PlayRechargedAni(int startFrame, int endFrame)
        {
            SetActive(m_LotteryRoot, endFrame >= startFrame);
        }

        /// <summary>The jackpot animation, shown while the flag is set.</summary>
        internal void vCheckDealyJp_Callback(int jackpotFlag)
        {
            SetActive(m_JackpotAniRoot, jackpotFlag > 0);
        }

        /// <summary>The win effect of the free game over the winning cells ([reel][row]).</summary>
        internal void vPlayFreeWinEffect(int[][] winGrids)
        {
            SetActive(m_FreeWinEffectRoot, winGrids != null && winGrids.Length > 0);
        }

        private void Update()
        {
            if (_redBagHideTime >= 0f && Time.time >= _redBagHideTime)
            {
                _redBagHideTime = -1f;
                SetActive(m_RedBagAniRoot, false);
            }
        }

        private static void SetActive(GameObject go, bool active)
        {
            if (go != null)
            {
                go.SetActive(active);
            }
        }
    }
}
