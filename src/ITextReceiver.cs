/// <summary>
/// Receives a string to show; its single parameter is named err.
/// </summary>
public interface ITextReceiver
{
	void ShowText(string err);
}
