/// <summary>
/// What a seat did with its chips this turn: the betType numbers of the Domino messages (a bet
/// message's betType is cast to it, SC_SUBS_SEND_BET and the chair status of the game status).
/// </summary>
public enum BetActionType
{
    enTPBetState_FOLD = 1,
    enTPBetState_CHECK = 2,
    enTPBetState_ALLIN = 3,
    enTPBetState_CALL = 4,
    enTPBetState_BET = 5,
    enTPBetState_SMALLBLIND = 6,
    /// <summary>The blind each player puts in at the game start (betType 7).</summary>
    enTPBetState_BIGBLIND = 7,
    enTPBetState_RAISE = 8,
}
