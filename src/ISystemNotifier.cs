/// <summary>
/// Applies a status given a title and a flag marking whether it is a must.
/// </summary>
public interface ISystemNotifier
{
	void ApplyStatus(string title, bool isMust);
}
