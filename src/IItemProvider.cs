/// <summary>
/// Exposes an array of media items and a current item that can be read and replaced.
/// </summary>
internal interface IItemProvider
{
	[System.Runtime.CompilerServices.SpecialName]
	MediaItem[] GetItems();

	[System.Runtime.CompilerServices.SpecialName]
	MediaItem GetCurrentItem();

	[System.Runtime.CompilerServices.SpecialName]
	void SetCurrentItem(MediaItem value);
}
