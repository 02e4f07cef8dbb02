using UnityEngine;

namespace PointGame
{
    /// <summary>
    /// The chips a seat puts in at the start of a hand. The seat hands the table a callback that
    /// runs once its turn chips have reached the pot.
    /// </summary>
    public class UIPointPlayerChip : MonoBehaviour
    {
        public delegate void ChipAddCallback();
    }
}
