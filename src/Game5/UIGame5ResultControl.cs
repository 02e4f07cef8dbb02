using DominoProto;

namespace Game5
{
    /// <summary>The domino table's showdown, played step by step as UIPointResultControl plays it.</summary>
    public class UIGame5ResultControl : PointGame.UIPointResultControl
    {
        /// <summary>The sequence keeps no table root, so the 2D table's is not passed on.</summary>
        public void StartResult(SC_SUBS_COMP_CARDS_RES result, UIGame5Root root)
        {
            StartResult(result, (RootForPointGame)null);
        }
    }
}
