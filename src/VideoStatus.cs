/// <summary>
/// State of a lottery country's live video (LotteryProto.oneVeido.videoStatus), sent as a number.
/// </summary>
public enum VideoStatus
{
    /// <summary>No live video now; the recorded draw times (timeVedioTime) apply.</summary>
    Off = 0,
    /// <summary>The draw is streamed live at timeVedioAddress.</summary>
    Live = 1,
}
