using DominoProto;

namespace Game5
{
    /// <summary>
    /// The pre-selection bar shown to a seated player while another seat acts: UIPointUserBar's
    /// bar, whose pick UIGame5TurnBar plays when the turn comes.
    /// </summary>
    public class UIGame5UserBar : PointGame.UIPointUserBar<UIGame5UserBarItem>
    {
        public UIGame5UserBar() : base(item => item.PlayUiAnimation(), pick => UIGame5Root.GetInstance().SetPreSelectIndex(pick))
        {
        }

        public void ShowPreSelection(SC_SUBS_PRE_SELECTION preSelection)
        {
            OnPreSelection(preSelection);
        }

        public void HidePanel()
        {
            ExitPreSelect();
        }

        /// <summary>A seat stood up or a hand ended: the bar slides out until its state is set again.</summary>
        public void DisplayUserBarInfo()
        {
            ExitPreSelect();
        }

        public void OnRaise()
        {
            CheckCard();
        }

        /// <summary>A new hand or its result: no pick, and the bar is out of sight.</summary>
        public void SetInvalidCount()
        {
            CheckCard();
            ExitPreSelect();
        }

        public void ResetPanel()
        {
            InitUI();
        }
    }
}
