/// <summary>
/// Distinguishes horizontal from vertical screen display, with HorizontalScreen as the zero
/// default.
/// </summary>
public enum DisplayOrientation
{
	HorizontalScreen,
	VerticalScreen
}
