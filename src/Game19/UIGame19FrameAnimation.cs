/*
 * Shows and hides the Super Dragon animation objects for one screen orientation. The indexed sets
 * (scroll status and hardly-met) are shown one entry at a time, while coin fall and big win are
 * single roots switched on and off. All calls go through helpers that skip null arrays, empty
 * slots and unassigned roots, so a missing object does nothing and raises no error.
 */
using UnityEngine;

namespace Game19
{
    /// <summary>The frame animations of the Super Dragon screen, one set per orientation.</summary>
    internal sealed class UIGame19FrameAnimation : MonoBehaviour
    {
        internal enum FrameAnimationEvent
        {
            // The index is the win type.
            Fire,
        }

        [SerializeField]
        private GameObject[] m_ScrollStatusAni;
        [SerializeField]
        private GameObject[] m_HardlyMetAni;
        [SerializeField]
        private GameObject m_CoinFallRoot;
        [SerializeField]
        private GameObject m_BigWinRoot;

        /// <summary>
        /// The result depends only on iIndex; eType is not read here.
        /// </summary>
        internal bool Do_PlayScrollWhirlStatusAni(int iIndex, FrameAnimationEvent eType)
        {
            // Returns false when the array is null, the index is outside 0..Length-1 or the slot
            // is empty, so the caller can tell nothing was shown.
            return ShowAt(m_ScrollStatusAni, iIndex);
        }

        internal bool Do_HardlyMetAni(int iIndex)
        {
            return ShowAt(m_HardlyMetAni, iIndex);
        }

        /// <summary>
        /// Hides every entry of both indexed sets, however many earlier calls showed.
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

        /// <summary>
        /// Showing one entry leaves any others that are already shown as they are; only
        /// Do_StopHoldAni hides them.
        /// </summary>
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
