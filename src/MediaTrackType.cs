/// <summary>
/// Classifies a media track as none, audio or video, with None being zero.
/// </summary>
public enum MediaTrackType
{
	None,
	Audio,
	Video
}
