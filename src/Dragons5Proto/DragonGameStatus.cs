namespace Dragons5Proto
{
    /// <summary>
    /// The table's game state in TableInfo.gameStatus, carried on the wire as its number. No member
    /// is named in the code: UIGame17Root hands the value on as its own game state (Evrolia).
    /// </summary>
    public enum DragonGameStatus
    {
    }
}
