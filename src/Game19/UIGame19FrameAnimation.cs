using UnityEngine;

namespace Game19
{
    /// <summary>
    /// The frame animations of the Super Dragon screen, one set per orientation: a glow on a reel
    /// or a win type while the round shows (held until Do_StopHoldAni), the coin rain and the
    /// big-win banner. The root starts and stops them; the reel engine asks for the win-type fire
    /// through UIGame19ScrollWhirlScp.onPlayScrollAniEvent.
    /// </summary>
    internal sealed class UIGame19FrameAnimation : MonoBehaviour
    {
        internal enum FrameAnimationEvent
        {
            /// <summary>The fire over the win type that was hit (the index is the win type).</summary>
            Fire,
        }

        /// <summary>
        /// One animation per reel, shown for a reel's status events.
        /// </summary>
        [SerializeField]
        private GameObject[] m_ScrollStatusAni;
        /// <summary>
        /// One fire animation per win type.
        /// </summary>
        [SerializeField]
        private GameObject[] m_HardlyMetAni;
        [SerializeField]
        private GameObject m_CoinFallRoot;
        [SerializeField]
        private GameObject m_BigWinRoot;

        /// <summary>
        /// Shows the reel's status animation; false when there is none for that reel.
        /// </summary>
        internal bool Do_PlayScrollWhirlStatusAni(int iIndex, FrameAnimationEvent eType)
        {
            return ShowAt(m_ScrollStatusAni, iIndex);
        }

        /// <summary>
        /// Shows the fire over win type iIndex; false when there is none for that type.
        /// </summary>
        internal bool Do_HardlyMetAni(int iIndex)
        {
            return ShowAt(m_HardlyMetAni, iIndex);
        }

        /// <summary>
        /// Hides every reel and win-type animation that is held on screen.
        /// </summary>
        internal void Do_StopHoldAni()
        {
            HideAll(m_ScrollStatusAni);
            HideAll(m_HardlyMetAni);
        }

        internal void Do_StartCoinFall()
        {
            SetActive(m_CoinFallRoot, true);
        }

        internal void Do_StopCoinFall()
        {
            SetActive(m_CoinFallRoot, false);
        }

        internal void Do_StartBigWinAni()
        {
            SetActive(m_BigWinRoot, true);
        }

        internal void Do_StopBigWinAni()
        {
            SetActive(m_BigWinRoot, false);
        }

        private static bool ShowAt(GameObject[] anis, int index)
        {
            if (anis == null || index < 0 || index >= anis.Length || anis[index] == null)
            {
                return false;
            }
            anis[index].SetActive(true);
            return true;
        }

        private static void HideAll(GameObject[] anis)
        {
            if (anis == null)
            {
                return;
            }
            for (int i = 0; i < anis.Length; i++)
            {
                SetActive(anis[i], false);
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
