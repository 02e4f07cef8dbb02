/// <summary>
/// Lets an implementer react when the player signals that it is playing.
/// </summary>
public interface IPlayerPlayingHandler
{
	void OnPlayerPlaying();
}
