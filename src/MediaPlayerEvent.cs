/// <summary>
/// Names media player events, from Empty at zero through Opening, Playing and the rest to
/// SnapshotTaken.
/// </summary>
public enum MediaPlayerEvent
{
	Empty,
	Opening,
	Buffering,
	ImageReady,
	Prepared,
	Playing,
	Paused,
	Stopped,
	EndReached,
	EncounteredError,
	TimeChanged,
	PositionChanged,
	SnapshotTaken
}
