/*
 * Wraps one platform-specific playback backend behind a single class. The constructor reads the
 * platform from UMPSettings and builds the matching backend. It uses the given config when its
 * type fits that platform and default options otherwise. The backend is stored as a plain object
 * plus one reference per interface it implements. Playback and setting calls are forwarded
 * unchanged to the IPlaybackCore reference. Item and source calls first check that the backend
 * implements the needed interface, and otherwise return null or false or do nothing.
 */
using System;
using UnityEngine;
using UMP;

/// <summary>
/// Forwards playback calls to the backend that is created for the current platform
/// </summary>
public class MediaPlayer : IPlaybackCore, IItemProvider, IUriItemSource
{
    /// <summary>
    /// The raw backend, returned by GetBackend. The three fields below are casts of this same
    /// object, and each stays null if the object lacks that interface.
    /// </summary>
    private object mMediaPlayer;
    private IPlaybackCore ImpMediaPlayer;
    private IItemProvider ImpMediaEvents;
    private IUriItemSource ImpMediaHead;

    #region Constructors
    /// <summary>
    /// Instantiates a new media player with the default options of the current platform
    /// </summary>
    /// <param name="inSupervisorMB">Any child of MonoBehaviour class that is handed to the backend</param>
    /// <param name="inDrawingTextures">Game objects handed to the backend</param>
    public MediaPlayer(MonoBehaviour inSupervisorMB, GameObject[] inDrawingTextures) : this(inSupervisorMB, inDrawingTextures, (PlaybackConfig)null)
    {
    }

    /// <summary>
    /// Instantiates a media player that copies the settings of an existing one
    /// </summary>
    /// <param name="inSupervisorMB">Any child of MonoBehaviour class that is handed to the backend</param>
    /// <param name="inMediaPlayer">An existing media player instance</param>
    public MediaPlayer(MonoBehaviour inSupervisorMB, MediaPlayer inMediaPlayer) : this(inSupervisorMB, inMediaPlayer.GetSourceObjects(), inMediaPlayer.GetConfig())
    {
        // The chained constructor has already built a backend from the source's objects and
        // config. The path is copied only when it is non-null and non-empty, so a source with no
        // path leaves the new backend without one.
        if (inMediaPlayer.GetSourcePath() != null && !String.IsNullOrEmpty(inMediaPlayer.GetSourcePath().ToString()))
        {
            ImpMediaPlayer.SetSourceUrl(inMediaPlayer.GetSourcePath());
        }
        // The source's options are handed to lir on the new backend's own options object. The loop
        // flag and current index are then read from the source and set on the new backend.
        ImpMediaPlayer.GetOptions().lir(inMediaPlayer.GetOptions());
        ImpMediaPlayer.SetLoop(inMediaPlayer.IsLooping());
        ImpMediaPlayer.SetCurrentIndex(inMediaPlayer.GetCurrentOffset());
        ImpMediaPlayer.SetVolume(inMediaPlayer.GetSpeed());
    }

    /// <summary>
    /// Instantiates a new media player with the backend of the current platform
    /// </summary>
    /// <param name="inSupervisorMB">Any child of MonoBehaviour class that is handed to the backend</param>
    /// <param name="inDrawingTextures">Game objects handed to the backend</param>
    /// <param name="inConfig">Platform options, defaults are used when they don't match the current platform</param>
    public MediaPlayer(MonoBehaviour inSupervisorMB, GameObject[] inDrawingTextures, PlaybackConfig inConfig)
    {
        // A config of another platform's type is not converted. Passing IosOptions on Windows
        // fails the DesktopOptions test, so a new DesktopOptions(null) is used, just as for the
        // null config from the two-argument constructor. A platform kind not listed here leaves
        // the backend null.
        switch (UMPSettings.lty())
        {
            case UMPSettings.PlatformKind.Win:
            case UMPSettings.PlatformKind.Mac:
            case UMPSettings.PlatformKind.Linux:
                DesktopOptions dplatform = null;
                if (inConfig is DesktopOptions)
                {
                    dplatform = inConfig as DesktopOptions;
                }
                else
                {
                    dplatform = new DesktopOptions(null);
                }
                mMediaPlayer = new DesktopPlayerBackend(inSupervisorMB, inDrawingTextures, dplatform);
                break;
            case UMPSettings.PlatformKind.iOS:
                IosOptions iosPlatform = null;
                if (inConfig is IosOptions)
                {
                    iosPlatform = inConfig as IosOptions;
                }
                else
                {
                    iosPlatform = new IosOptions(null);
                }
                mMediaPlayer = new IosPlayerBackend(inSupervisorMB, inDrawingTextures, iosPlatform);
                break;
            case UMPSettings.PlatformKind.Android:
                AndroidOptions platform = null;
                if (inConfig is AndroidOptions)
                {
                    platform = inConfig as AndroidOptions;
                }
                else
                {
                    platform = new AndroidOptions(null);
                }
                mMediaPlayer = new VideoPlayer(inSupervisorMB, inDrawingTextures, platform);
                break;
        }
        // Each interface reference is set only when the backend implements it, which is why the
        // helper methods below test for null before forwarding. With a null backend all three stay
        // null.
        if (mMediaPlayer is IPlaybackCore)
        {
            ImpMediaPlayer = mMediaPlayer as IPlaybackCore;
        }
        if (mMediaPlayer is IItemProvider)
        {
            ImpMediaEvents = mMediaPlayer as IItemProvider;
        }
        if (mMediaPlayer is IUriItemSource)
        {
            ImpMediaHead = mMediaPlayer as IUriItemSource;
        }
    }
    #endregion

    #region Helpers
    /// <summary>
    /// Returns the object built in the constructor, typed as object, so callers cast it to the
    /// concrete backend themselves.
    /// </summary>
    public object GetBackend()
    {
        return mMediaPlayer;
    }

    /// <summary>
    /// Returns null rather than an empty array when the backend lacks IItemProvider, so callers
    /// must handle null.
    /// </summary>
    public MediaItem[] GetItems()
    {
        if (ImpMediaEvents != null)
        {
            return ImpMediaEvents.GetItems();
        }
        return null;
    }

    public MediaItem GetCurrentItem()
    {
        if (ImpMediaEvents != null)
        {
            return ImpMediaEvents.GetCurrentItem();
        }
        return null;
    }

    public void SetCurrentItem(MediaItem inItem)
    {
        if (ImpMediaEvents != null)
        {
            ImpMediaEvents.SetCurrentItem(inItem);
        }
    }

    public MediaItem[] GetSources()
    {
        if (ImpMediaHead != null)
        {
            return ImpMediaHead.GetSources();
        }
        return null;
    }

    public MediaItem GetCurrentSource()
    {
        if (ImpMediaHead != null)
        {
            return ImpMediaHead.GetCurrentSource();
        }
        return null;
    }

    /// <summary>
    /// Does nothing when the backend lacks IUriItemSource.
    /// </summary>
    public void SetCurrentSource(MediaItem inItem)
    {
        if (ImpMediaHead != null)
        {
            ImpMediaHead.SetCurrentSource(inItem);
        }
    }

    /// <summary>
    /// Reports false when the backend lacks IUriItemSource, the same answer given for an
    /// unsupported URI.
    /// </summary>
    public bool IsSourceSupported(Uri inUri)
    {
        if (ImpMediaHead != null)
        {
            return ImpMediaHead.IsSourceSupported(inUri);
        }
        return false;
    }
    #endregion

    #region Echo Methods
    /// <summary>
    /// The methods from here on forward to ImpMediaPlayer without a null check. They rely on the
    /// constructor having built a backend that implements IPlaybackCore.
    /// </summary>
    public GameObject[] GetSourceObjects()
    {
        return ImpMediaPlayer.GetSourceObjects();
    }

    public void SetGameObjectsCore(GameObject[] inDrawingTextures)
    {
        ImpMediaPlayer.SetGameObjectsCore(inDrawingTextures);
    }

    public PlaybackOptions GetOptions()
    {
        return ImpMediaPlayer.GetOptions();
    }

    public PlaybackConfig GetConfig()
    {
        return ImpMediaPlayer.GetConfig();
    }

    public MediaPlayerEvent GetStatus()
    {
        return ImpMediaPlayer.GetStatus();
    }

    public object GetUserData()
    {
        return ImpMediaPlayer.GetUserData();
    }

    public void AddListener(IPlayerListener inListener)
    {
        ImpMediaPlayer.AddListener(inListener);
    }

    public void RemoveListener(IPlayerListener inListener)
    {
        ImpMediaPlayer.RemoveListener(inListener);
    }

    public void Restart()
    {
        ImpMediaPlayer.Restart();
    }

    public bool Play()
    {
        return ImpMediaPlayer.Play();
    }

    public void Pause()
    {
        ImpMediaPlayer.Pause();
    }

    /// <summary>
    /// Calls Stop(true), passing inClear as true to the backend.
    /// </summary>
    public void Stop()
    {
        Stop(true);
    }

    public void Stop(bool inClear)
    {
        ImpMediaPlayer.Stop(inClear);
    }

    public void Flush()
    {
        ImpMediaPlayer.Flush();
    }

    public string GetSourcePath()
    {
        return ImpMediaPlayer.GetSourcePath();
    }

    public void SetSourceUrl(string inPath)
    {
        ImpMediaPlayer.SetSourceUrl(inPath);
    }

    public bool IsActive()
    {
        return ImpMediaPlayer.IsActive();
    }

    public bool CanSeek()
    {
        return ImpMediaPlayer.CanSeek();
    }

    public bool IsReady()
    {
        return ImpMediaPlayer.IsReady();
    }

    /// <summary>
    /// Read-only, and forwarded on every access rather than cached.
    /// </summary>
    public long Length
    {
        get { return ImpMediaPlayer.Length; }
    }

    public string BuildDescription(bool inDetailed)
    {
        return ImpMediaPlayer.BuildDescription(inDetailed);
    }

    public float GetVolume()
    {
        return ImpMediaPlayer.GetVolume();
    }

    public int GetCount()
    {
        return ImpMediaPlayer.GetCount();
    }

    public byte[] GetBuffer()
    {
        return ImpMediaPlayer.GetBuffer();
    }

    public long GetTotalTicks()
    {
        return ImpMediaPlayer.GetTotalTicks();
    }

    public void SetPositionTicks(long inTicks)
    {
        ImpMediaPlayer.SetPositionTicks(inTicks);
    }

    public float GetPositionSeconds()
    {
        return ImpMediaPlayer.GetPositionSeconds();
    }

    public void SetSpeed(float inSpeed)
    {
        ImpMediaPlayer.SetSpeed(inSpeed);
    }

    public float GetSpeed()
    {
        return ImpMediaPlayer.GetSpeed();
    }

    public void SetVolume(float inVolume)
    {
        ImpMediaPlayer.SetVolume(inVolume);
    }

    public int GetCurrentOffset()
    {
        return ImpMediaPlayer.GetCurrentOffset();
    }

    public void SetCurrentIndex(int inIndex)
    {
        ImpMediaPlayer.SetCurrentIndex(inIndex);
    }

    public bool IsLooping()
    {
        return ImpMediaPlayer.IsLooping();
    }

    public void SetLoop(bool inLoop)
    {
        ImpMediaPlayer.SetLoop(inLoop);
    }

    public int GetVideoWidth()
    {
        return ImpMediaPlayer.GetVideoWidth();
    }

    public int GetVideoHeight()
    {
        return ImpMediaPlayer.GetVideoHeight();
    }

    /// <summary>
    /// Combines two separate backend calls into floats. A 1920 by 1080 video gives (1920, 1080),
    /// and before the dimensions are known it holds whatever those calls return.
    /// </summary>
    public Vector2 GetVideoSize()
    {
        return new Vector2(GetVideoWidth(), GetVideoHeight());
    }
    #endregion
}
