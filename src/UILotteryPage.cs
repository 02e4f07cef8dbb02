using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The lottery's live draw panel: the live video (UILotteryLiveStream) of one of the first two
/// countries with a video in the country list (UIGame40Root.GetVideoList), picked with the two
/// area buttons of UILotteryLiveInit.
/// </summary>
public class UILotteryPage : MonoBehaviour
{
    [SerializeField]
    private UILotteryLiveStream liveStream;

    private bool streamReady;

    /// <summary>
    /// Opens the panel on area type (the stream is set up the first time).
    /// </summary>
    public void InitNumberType(int type)
    {
        if (!streamReady)
        {
            liveStream.InitializeStream();
            streamReady = true;
        }
        SetNumberType(type);
    }

    /// <summary>
    /// Switches the stream to area type (0 or 1); an area without a video keeps the stream.
    /// </summary>
    public void SetNumberType(int type)
    {
        LotteryProto.oneVeido video = VideoOf(type);
        if (video != null && !string.IsNullOrEmpty(video.timeVedioAddress))
        {
            liveStream.SetStreamUrl(video.timeVedioAddress, true);
        }
    }

    /// <summary>
    /// Names the two area buttons after the countries of the first two videos.
    /// </summary>
    public void SetAreaName(Text first, Text second)
    {
        LotteryProto.oneVeido video0 = VideoOf(0);
        LotteryProto.oneVeido video1 = VideoOf(1);
        first.text = video0 != null ? video0.countryName : string.Empty;
        second.text = video1 != null ? video1.countryName : string.Empty;
    }

    /// <summary>
    /// Closes the live panel.
    /// </summary>
    public void SetAllHappyPanle()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds3.Lottery_CLICK));
        gameObject.SetActive(false);
    }

    private static LotteryProto.oneVeido VideoOf(int index)
    {
        UIGame40Root root = UIGame40Root.GetInstance();
        if (root == null)
        {
            return null;
        }
        LotteryProto.oneVeido[] videos = root.GetVideoList();
        return index >= 0 && index < videos.Length ? videos[index] : null;
    }
}
