/*
 * Declares, inside the Game13 namespace, a two-value choice between horizontal and vertical screen
 * orientation.
 */
namespace Game13
{
public enum DeviceOrientation
{
	HorizontalScreen,
	VerticalScreen
}
}
