/*
 * Shows and hides the child objects that carry the reel-top animations. Every method only toggles
 * GameObject activity through the SetActive helper, which skips unassigned roots. The red-bag
 * animation is the only timed one: PlayRedBagAni records a hide time, and Update switches the root
 * off once Time.time reaches it.
 */
using UnityEngine;

namespace Evrolia
{
    /// <summary>The sprite animations over the Five Dragons reels; each is a child object shown while it plays.</summary>
    internal sealed class UIGame17FrameAnimation : MonoBehaviour
    {
        internal enum FrameAnimationKind
        {
            None,
            ReelStop,
            WinLine,
        }

        [SerializeField] private GameObject[] m_ColumnAniRoots;
        [SerializeField] private GameObject m_LotteryRoot;
        [SerializeField] private GameObject m_LianhuaAniRoot;
        [SerializeField] private GameObject m_RedBagAniRoot;
        [SerializeField] private GameObject m_FreeWinEffectRoot;
        [SerializeField] private GameObject m_JackpotAniRoot;

        /// <summary>
        /// -1 when no hide is pending; a second PlayRedBagAni before that time pushes the hide
        /// later.
        /// </summary>
        private float _redBagHideTime = -1f;

        internal void Show(bool show)
        {
            SetActive(m_LianhuaAniRoot, show);
        }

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

        internal bool ShowRhomusAni(int reelIndex, FrameAnimationKind kind)
        {
            // Returns false and shows nothing for None, for a reel index outside the column roots,
            // or for an unassigned column; ReelStop and WinLine both activate the same column
            // root.
            if (kind == FrameAnimationKind.None || m_ColumnAniRoots == null || reelIndex < 0 || reelIndex >= m_ColumnAniRoots.Length || m_ColumnAniRoots[reelIndex] == null)
            {
                return false;
            }
            m_ColumnAniRoots[reelIndex].SetActive(true);
            return true;
        }

        internal void StopRhomusAnim()
        {
            if (m_ColumnAniRoots == null)
            {
                return;
            }
            // Hides every column root, whichever kind showed it.
            foreach (GameObject column in m_ColumnAniRoots)
            {
                SetActive(column, false);
            }
        }

        internal void PlayRechargedAni(int startFrame, int endFrame)
        {
            // Shown while endFrame is at least startFrame, e.g. 3..3 shows and 5..2 hides.
            SetActive(m_LotteryRoot, endFrame >= startFrame);
        }

        internal void vCheckDealyJp_Callback(int jackpotFlag)
        {
            // Any positive flag shows the jackpot animation; zero or a negative flag hides it.
            SetActive(m_JackpotAniRoot, jackpotFlag > 0);
        }

        internal void vPlayFreeWinEffect(int[][] winGrids)
        {
            // Shown only when at least one win grid arrives; null or an empty array hides it.
            SetActive(m_FreeWinEffectRoot, winGrids != null && winGrids.Length > 0);
        }

        private void Update()
        {
            // Checked every frame, so the hide happens on the first frame at or after the recorded
            // time.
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
