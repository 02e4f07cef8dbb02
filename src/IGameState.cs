/// <summary>
/// Describes a state's lifecycle: setup and release, per-update work, entering, exiting, pausing
/// and resuming.
/// </summary>
public interface IGameState
{
	void Initialize();

	void Release();

	void OnUpdate();

	void OnStateEnter();

	void OnStateExit();

	void OnPause();

	void OnResume();
}
