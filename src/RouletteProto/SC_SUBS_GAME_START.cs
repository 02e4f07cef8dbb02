
namespace RouletteProto
{
    /// <summary>
    /// 游戏开始摇奖
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_GAME_START
    {
        public RouletteGameStatus gameStatus;  //当前游戏状态
        public string gameUniqueId;   //桌子ID
        /// <summary>
        /// Milliseconds remaining in the countdown, the same unit as the prisalix start message.
        /// </summary>
        public int waitTime;     //开始倒计时 剩余毫秒
        public string vedioAddress;
        public int logicSeq;
    }
}
