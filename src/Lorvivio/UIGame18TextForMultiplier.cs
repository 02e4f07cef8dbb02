using UnityEngine;

namespace Lorvivio
{
    /// <summary>
    /// The multiplier mark of a TelriVex free-game record row: one child object per multiplier,
    /// the multiplier's place among them shown (0 for ×1, 1 for ×2, ...) and the others hidden.
    /// </summary>
    internal sealed class UIGame18TextForMultiplier : MonoBehaviour
    {
        /// <summary>One mark per multiplier, from ×1 up.</summary>
        [SerializeField] private GameObject[] m_MultiplierRoots;

        /// <summary>Shows the mark at index (the multiplier minus one); an index out of range shows none.</summary>
        internal void ShowMultiplier(int index)
        {
            gameObject.SetActive(index >= 0);
            if (m_MultiplierRoots == null)
            {
                return;
            }
            for (int i = 0; i < m_MultiplierRoots.Length; i++)
            {
                if (m_MultiplierRoots[i] != null)
                {
                    m_MultiplierRoots[i].SetActive(i == index);
                }
            }
        }
    }
}
