
namespace RouletteProto
{
    /// <summary>
    /// One bet: the kind (a number per game; the detail rows of games 7, 12 and 13 read it), its
    /// start and the chips.
    /// </summary>
    [System.Serializable]
    public class oneBet
    {
        public int betType;
        public int betStart;
        public long betCount;
    }
}
