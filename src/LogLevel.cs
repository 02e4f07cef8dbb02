/// <summary>
/// Orders log levels with Disable at zero, then Debug, Error and Warning.
/// </summary>
public enum LogLevel
{
	Disable,
	Debug,
	Error,
	Warning
}
