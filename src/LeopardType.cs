/// <summary>
/// How a Sicbo room (game "13") settles a triple ("leopard"), sent as a number with the room
/// status. The code names only these two rules; 0, the default, is neither. Their numbers are not
/// given by the code.
/// </summary>
public enum LeopardType
{
    /// <summary>A triple takes every bet except the dice bets.</summary>
    EAT_EXCEPT_DICE = 1,
    /// <summary>A triple takes every bet except the dice and sum bets.</summary>
    EAT_EXCEPT_NUMBER_DICE = 2,
}
