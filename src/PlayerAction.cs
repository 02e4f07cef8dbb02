/// <summary>
/// Numbers player actions from enSelectNull at zero through enAllIn at six.
/// </summary>
public enum PlayerAction
{
	enSelectNull = 0,
	enFold,
	enCheckAndFold,
	enCheck,
	enCallAny,
	enCall,
	enAllIn
}
