/// <summary>
/// Has the same three members and values as PlayerMode and PlayerRole.
/// </summary>
public enum PlayerViewMode
{
	enPlayerMode_Default = 0,
	enPlayerMode_Watch,
	enPlayerMode_Game
}
