/// <summary>
/// The button that answered a message box, handed to its MessageBoxCallback. OK is the left
/// button; a box of type enMessageBoxType_OK_CACNEL also shows the cancel button.
/// </summary>
public enum MessageBoxResult
{
	enButton_OK = 0,
	enButton_Cancel
}
