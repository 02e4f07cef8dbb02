/// <summary>
/// Distinguishes horizontal from vertical screens, with HorizontalScreen being the zero default.
/// </summary>
public enum ScreenOrientation
{
	HorizontalScreen,
	VerticalScreen
}
