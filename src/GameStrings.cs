/// <summary>
/// Keys of the five-card joker poker (game 30) text table (FenbeNex.Language_5Poker). The lobby
/// uses the room status as the key of a hand name (1 to 10, with 11 and 12 moved to 35 and 34),
/// so the named keys start after those numbers.
/// </summary>
public enum GameStrings
{
    KEY_GAME5POKER_HAPPYROYALTitle = 36
}
