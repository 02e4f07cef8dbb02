using UnityEngine;

namespace Game7
{
    /// <summary>
    /// The roulette dealer figure of game "7". Its scene status tells the data pages whether the
    /// table is at rest (free_pois), the only time the default page may open.
    /// </summary>
    public class UIGame7Role : MonoBehaviour
    {
        public enum enStatus
        {
            /// <summary>At rest: no spin or payout is being shown.</summary>
            free_pois
        }
    }
}
