namespace Game7
{
    /// <summary>
    /// The roulette rows of the round-detail popups (UIGame12DataHistroyItem,
    /// UIGame13PayHistroyItem).
    /// </summary>
    public static class UIGame7DataHistroyItem
    {
        /// <summary>
        /// The text of a roulette bet: the number (or the position code) it was placed on. The code
        /// names no roulette bet kinds, so the kind itself is not spelled out.
        /// </summary>
        public static string GetBetTypeNameByOneBet(RouletteProto.oneBet bet)
        {
            if (bet == null)
            {
                return string.Empty;
            }
            return bet.betStart.ToString();
        }
    }
}
