/// <summary>
/// Lets an implementer react when the player signals that it is opening.
/// </summary>
public interface IPlayerOpeningHandler
{
	void OnPlayerOpening();
}
