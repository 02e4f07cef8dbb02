namespace Game7
{
    /// <summary>
    /// A copy of the road-map lists of UIGame7Root.BigballList that UIGame7DataStatistic draws:
    /// the odd/even and big/small grid cells and the last numbers. The grids start empty, so a
    /// room without them draws nothing.
    /// </summary>
    public class StatisticData
    {
        public SICBOProto.historyBall[] evenLst = new SICBOProto.historyBall[0];
        public SICBOProto.historyBall[] bigLst = new SICBOProto.historyBall[0];
        public int[] historys;
    }
}
