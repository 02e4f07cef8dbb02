/// <summary>
/// Lists four message box types numbered 0 to 3, starting with enMessageBoxType_OK_CACNEL.
/// </summary>
public enum MessageBoxType
{
	enMessageBoxType_OK_CACNEL = 0,
	enMessageBoxType_OK,
	enMessageBoxType_OK_NO_CLOSE,
	enMessageBoxType_READ_CLOSE
}
