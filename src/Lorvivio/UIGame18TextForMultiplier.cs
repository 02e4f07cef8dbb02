using UnityEngine;

namespace Lorvivio
{
    /// <summary>The multiplier mark of a TelriVex free-game record row: one child per multiplier, from ×1 up.</summary>
    internal sealed class UIGame18TextForMultiplier : MonoBehaviour
    {
        [SerializeField] private GameObject[] m_MultiplierRoots;

        // Index is the multiplier minus one; one out of range shows none.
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
