using DominoProto;

namespace Game5
{
    /// <summary>
    /// The pre-selection bar shown to a seated player while another seat acts: UIPointUserBar's
    /// bar, whose pick UIGame5TurnBar plays when the turn comes.
    /// </summary>
    public class UIGame5UserBar : PointGame.UIPointUserBar<UIGame5UserBarItem>
    {
        /// <summary>The server's pre-selection: the bar is shown with the current picks.</summary>
        public void ShowPreSelection(SC_SUBS_PRE_SELECTION preSelection)
        {
            ShowBar();
        }

        /// <summary>The turn came: the bar slides out; the pick is kept for the turn bar.</summary>
        public void HidePanel()
        {
            HideBar();
        }

        /// <summary>A seat stood up or a hand ended: the bar slides out until its state is set again.</summary>
        public void DisplayUserBarInfo()
        {
            HideBar();
        }

        /// <summary>Someone raised: a pick made before no longer holds.</summary>
        public void OnRaise()
        {
            ClearPick();
        }

        /// <summary>A new hand or its result: no pick, and the bar is out of sight.</summary>
        public void SetInvalidCount()
        {
            ClearPick();
            HideBar();
        }

        /// <summary>Entering the room: the bar is hidden at once and holds no pick.</summary>
        public void ResetPanel()
        {
            ResetBar();
        }

        protected override bool IsSelected(UIGame5UserBarItem item)
        {
            return item.IsSelected();
        }

        protected override void Select(UIGame5UserBarItem item)
        {
            item.Select();
            item.PlayUiAnimation();
        }

        protected override void Deselect(UIGame5UserBarItem item)
        {
            item.Deselect();
        }

        protected override void SetPick(int pick)
        {
            if (UIGame5Root.GetInstance() != null)
            {
                UIGame5Root.GetInstance().SetPreSelectIndex(pick);
            }
        }
    }
}
