public interface IGameState
{
	/// <summary>
	/// Implementers must provide all seven callbacks, even if some are left empty.
	/// </summary>
	void OnStateLeave();

	void OnStateUpdate();

	void OnStateDraw();

	void OnStateEnter();

	void OnNetworkMessage();

	void OnTimeout();

	void OnReset();
}
