/*
 * Wraps a native playback backend as a Unity video player. The constructor builds the backend and
 * an event dispatcher. Play starts a per-frame coroutine on the host MonoBehaviour and asks the
 * backend to start; Stop and ReleaseResources tear this down. Once the backend's frame counter
 * moves, the coroutine allocates a frame buffer and a texture, binds the texture to the target
 * renderers and issues a GL plugin event for each new frame. The first time the backend reports
 * readiness it also raises Prepared with Playing, or Paused. Shared flags coordinate the coroutine
 * with Play, Pause and Stop, and many public members are pairs forwarding to the same backend
 * call.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class VideoPlayer : IPlaybackCore, IItemProvider, IUriItemSource
{
    /// <summary>
    /// Host used to start and stop the frame-loop coroutine; the dispatcher also receives it.
    /// </summary>
    private MonoBehaviour monoBehaviour;

    /// <summary>
    /// Built in the constructor from the options; playback, track, volume and texture calls all
    /// forward here.
    /// </summary>
    private ra playerBackend;

    /// <summary>
    /// Last frame counter the loop saw; a frame is new when GetCurrentFrame differs from it, and
    /// Stop resets it to 0.
    /// </summary>
    private int lastFrameCounter;
    /// <summary>
    /// Frames counted in the most recent sampling window of at least one second; written only by
    /// UpdateFrameRate.
    /// </summary>
    private float frameRate;
    /// <summary>
    /// Time.time at which the current frame-rate window began.
    /// </summary>
    private float frameRateTimestamp;
    /// <summary>
    /// Frame counter value at the start of the current frame-rate window.
    /// </summary>
    private int framesAtLastSample;

    /// <summary>
    /// Audio track remembered while muted; the track getters and setters use it instead of the
    /// backend while isMuted is set.
    /// </summary>
    private int savedAudioTrack;

    /// <summary>
    /// Set from the result of the backend's luh in Play; Stop does nothing unless it is true.
    /// </summary>
    private bool isPlaying;
    /// <summary>
    /// Driven by the Playing and Paused handlers registered in the constructor; Play checks it so
    /// it does not raise Playing again.
    /// </summary>
    private bool isStarted;
    /// <summary>
    /// Set by PlayPaused and StartPaused; the frame loop then raises Paused with Prepared and
    /// pauses, instead of raising Playing.
    /// </summary>
    private bool startPaused;
    /// <summary>
    /// Becomes true the first time the backend's lvm returns true within a run; Stop clears it.
    /// </summary>
    private bool isPrepared;
    /// <summary>
    /// Ensures ImageReady is raised once for each texture the frame loop creates.
    /// </summary>
    private bool isImageReadySent;
    private bool isMuted;
    /// <summary>
    /// While false the frame loop recreates videoTexture; Stop(false) leaves it true so the
    /// existing texture is reused.
    /// </summary>
    private bool isTextureCreated;

    /// <summary>
    /// Path exactly as given to SetMediaPath or SetMediaLocation, before oo.llx converts it.
    /// </summary>
    private string mediaPath;

    /// <summary>
    /// Allocated by the frame loop on the first new frame and released and nulled in Stop.
    /// </summary>
    private nm frameBuffer;
    private PlaybackOptions eventDispatcher;
    private AndroidOptions options;
    /// <summary>
    /// Destroyed by Stop(true), or replaced whenever the frame loop sees isTextureCreated false.
    /// </summary>
    private Texture2D videoTexture;
    private GameObject[] targetRenderers;

    /// <summary>
    /// Handle of the running frame-loop coroutine; null means none runs, and Play and TryPlay start
    /// one only then.
    /// </summary>
    private IEnumerator frameLoop;

    /// <summary>
    /// A negative luf result means playback is unsupported, so the constructor logs and throws
    /// before creating the dispatcher.
    /// </summary>
    public VideoPlayer(MonoBehaviour host, GameObject[] renderers, AndroidOptions playerOptions)
    {
        monoBehaviour = host;
        targetRenderers = renderers;
        options = playerOptions;

        playerBackend = new ra(options);
        if (playerBackend.luf() < 0)
        {
            Debug.LogError("Don't support video playback on current platform or you use incorrect UMP libraries!");
            throw new Exception();
        }

        eventDispatcher = new PlaybackOptions(monoBehaviour, this);
        // These own handlers are registered before any listener, so isStarted follows every
        // dispatched Playing and Paused event.
        eventDispatcher.ljl(OnPlayerPlaying);
        eventDispatcher.ljp(OnPlayerPaused);
    }

    private void OnPlayerPaused()
    {
        isStarted = false;
    }

    private void OnPlayerPlaying()
    {
        isStarted = true;
    }

    /// <summary>
    /// Forwarded from the backend's lum; FormatDuration treats the value as milliseconds.
    /// </summary>
    public long Length
    {
        get
        {
            var length = playerBackend.lum(null);
            return length;
        }
    }

    /// <summary>
    /// Calls the dispatcher's lio when not playing, ensures a single frame loop runs, then starts
    /// the backend with luh. On success Playing is raised only if preparation already happened and
    /// no Playing event has set isStarted; otherwise the frame loop raises it once ready.
    /// </summary>
    public bool Play()
    {
        if (!isPlaying && eventDispatcher != null)
        {
            eventDispatcher.lio();
        }

        if (frameLoop == null)
        {
            frameLoop = CreateFrameLoop();
            monoBehaviour.StartCoroutine(frameLoop);
        }

        isPlaying = playerBackend.luh(null);
        if (isPlaying)
        {
            if (isPrepared && !isStarted)
            {
                eventDispatcher.lil(MediaPlayerEvent.Playing);
            }
        }
        else
        {
            // Stop tears down only when isPlaying is set, so the flag is forced true to release
            // the coroutine and buffers; Stop clears it again, so false is returned.
            isPlaying = true;
            Stop();
        }

        return isPlaying;
    }

    /// <summary>
    /// Performs the same steps as Play and returns the same value.
    /// </summary>
    public bool TryPlay()
    {
        if (!isPlaying && eventDispatcher != null)
        {
            eventDispatcher.lio();
        }

        if (frameLoop == null)
        {
            frameLoop = CreateFrameLoop();
            monoBehaviour.StartCoroutine(frameLoop);
        }

        isPlaying = playerBackend.luh(null);
        if (isPlaying)
        {
            if (isPrepared && !isStarted)
            {
                eventDispatcher.lil(MediaPlayerEvent.Playing);
            }
        }
        else
        {
            isPlaying = true;
            Stop();
        }

        return isPlaying;
    }

    public void Stop()
    {
        Stop(true);
    }

    public void StopKeepingTexture()
    {
        Stop(false);
    }

    /// <summary>
    /// Calls the backend's luj, stops the coroutine and resets counters and flags, so the next Play
    /// starts a fresh prepare and ImageReady cycle.
    /// </summary>
    public void Stop(bool clearTexture)
    {
        if (isPlaying)
        {
            playerBackend.luj(null);
            if (frameLoop != null)
            {
                monoBehaviour.StopCoroutine(frameLoop);
                frameLoop = null;
            }

            lastFrameCounter = 0;
            frameRate = 0.0f;
            framesAtLastSample = 0;
            frameRateTimestamp = 0.0f;
            isPlaying = false;
            isStarted = false;
            startPaused = false;
            isPrepared = false;
            isImageReadySent = false;
            // Stop(false) keeps the texture and marks it created, so the loop reuses it;
            // Stop(true) clears the flag and destroys it, so a new one is made.
            isTextureCreated = !clearTexture;
            if (clearTexture)
            {
                if (videoTexture != null)
                {
                    UnityEngine.Object.Destroy(videoTexture);
                    videoTexture = null;
                }
            }

            if (frameBuffer != null)
            {
                frameBuffer.lfu();
                frameBuffer = null;
            }

            if (eventDispatcher != null)
            {
                // The dispatcher's lip is called last, after all state has been reset.
                eventDispatcher.lip();
            }
        }
    }

    /// <summary>
    /// Performs the same teardown as Stop(bool), with the same no-op when not playing.
    /// </summary>
    public void ResetState(bool clearTexture)
    {
        if (isPlaying)
        {
            playerBackend.luj(null);
            if (frameLoop != null)
            {
                monoBehaviour.StopCoroutine(frameLoop);
                frameLoop = null;
            }

            lastFrameCounter = 0;
            frameRate = 0.0f;
            framesAtLastSample = 0;
            frameRateTimestamp = 0.0f;
            isPlaying = false;
            isStarted = false;
            startPaused = false;
            isPrepared = false;
            isImageReadySent = false;
            isTextureCreated = !clearTexture;
            if (clearTexture)
            {
                if (videoTexture != null)
                {
                    UnityEngine.Object.Destroy(videoTexture);
                    videoTexture = null;
                }
            }

            if (frameBuffer != null)
            {
                frameBuffer.lfu();
                frameBuffer = null;
            }

            if (eventDispatcher != null)
            {
                eventDispatcher.lip();
            }
        }
    }

    /// <summary>
    /// The coroutine stops only when there are no target renderers; with renderers it keeps polling
    /// while paused. The backend's lui is called either way.
    /// </summary>
    public void Pause()
    {
        if (targetRenderers == null && frameLoop != null)
        {
            monoBehaviour.StopCoroutine(frameLoop);
            frameLoop = null;
        }

        playerBackend.lui(null);
    }

    /// <summary>
    /// Same steps as Pause.
    /// </summary>
    public void PausePlayback()
    {
        if (targetRenderers == null && frameLoop != null)
        {
            monoBehaviour.StopCoroutine(frameLoop);
            frameLoop = null;
        }

        playerBackend.lui(null);
    }

    /// <summary>
    /// Sets startPaused before Play so that, when the loop first sees the backend ready, it raises
    /// Paused and Prepared and calls Pause.
    /// </summary>
    public void PlayPaused()
    {
        startPaused = true;
        Play();
    }

    public void StartPaused()
    {
        startPaused = true;
        Play();
    }

    /// <summary>
    /// Registers each of the nine listener methods with the dispatcher's matching call; after
    /// ReleaseResources nulls the dispatcher this does nothing.
    /// </summary>
    public void SubscribeEvents(IPlayerListener listener)
    {
        if (eventDispatcher != null)
        {
            eventDispatcher.liv(new Action(listener.OnPlayerOpening));
            eventDispatcher.liz(new Action<float>(listener.OnPlayerBuffering));
            eventDispatcher.ljd(new Action<Texture2D>(listener.lhi));
            eventDispatcher.ljh(new Action<int, int>(listener.lhj));
            eventDispatcher.ljl(new Action(listener.OnPlayerPlaying));
            eventDispatcher.ljp(new Action(listener.OnPlayerPaused));
            eventDispatcher.ljt(new Action(listener.OnPlayerStopped));
            eventDispatcher.ljx(new Action(listener.OnPlayerEndReached));
            eventDispatcher.lkb(new Action(listener.OnPlayerEncounteredError));
        }
    }

    /// <summary>
    /// Same registrations as SubscribeEvents.
    /// </summary>
    public void SubscribeEventsFrom(IPlayerListener listener)
    {
        if (eventDispatcher != null)
        {
            eventDispatcher.liv(new Action(listener.OnPlayerOpening));
            eventDispatcher.liz(new Action<float>(listener.OnPlayerBuffering));
            eventDispatcher.ljd(new Action<Texture2D>(listener.lhi));
            eventDispatcher.ljh(new Action<int, int>(listener.lhj));
            eventDispatcher.ljl(new Action(listener.OnPlayerPlaying));
            eventDispatcher.ljp(new Action(listener.OnPlayerPaused));
            eventDispatcher.ljt(new Action(listener.OnPlayerStopped));
            eventDispatcher.ljx(new Action(listener.OnPlayerEndReached));
            eventDispatcher.lkb(new Action(listener.OnPlayerEncounteredError));
        }
    }

    /// <summary>
    /// Mirrors SubscribeEvents with the paired removal calls, building delegates over the same
    /// listener methods.
    /// </summary>
    public void UnsubscribeEvents(IPlayerListener listener)
    {
        if (eventDispatcher != null)
        {
            eventDispatcher.liu(new Action(listener.OnPlayerOpening));
            eventDispatcher.liy(new Action<float>(listener.OnPlayerBuffering));
            eventDispatcher.ljc(new Action<Texture2D>(listener.lhi));
            eventDispatcher.ljg(new Action<int, int>(listener.lhj));
            eventDispatcher.ljk(new Action(listener.OnPlayerPlaying));
            eventDispatcher.ljo(new Action(listener.OnPlayerPaused));
            eventDispatcher.ljs(new Action(listener.OnPlayerStopped));
            eventDispatcher.ljw(new Action(listener.OnPlayerEndReached));
            eventDispatcher.lka(new Action(listener.OnPlayerEncounteredError));
        }
    }

    /// <summary>
    /// Same removals as UnsubscribeEvents.
    /// </summary>
    public void UnsubscribeEventsFrom(IPlayerListener listener)
    {
        if (eventDispatcher != null)
        {
            eventDispatcher.liu(new Action(listener.OnPlayerOpening));
            eventDispatcher.liy(new Action<float>(listener.OnPlayerBuffering));
            eventDispatcher.ljc(new Action<Texture2D>(listener.lhi));
            eventDispatcher.ljg(new Action<int, int>(listener.lhj));
            eventDispatcher.ljk(new Action(listener.OnPlayerPlaying));
            eventDispatcher.ljo(new Action(listener.OnPlayerPaused));
            eventDispatcher.ljs(new Action(listener.OnPlayerStopped));
            eventDispatcher.ljw(new Action(listener.OnPlayerEndReached));
            eventDispatcher.lka(new Action(listener.OnPlayerEncounteredError));
        }
    }

    /// <summary>
    /// Stop first, which tears down only if playing. The dispatcher is then released with liq and
    /// nulled, so later subscribe calls and Stop's lip skip it. Finally the backend's luk runs; the
    /// backend itself stays referenced.
    /// </summary>
    public void ReleaseResources()
    {
        Stop();
        if (eventDispatcher != null)
        {
            eventDispatcher.liq();
            eventDispatcher = null;
        }

        playerBackend.luk(null);
    }

    /// <summary>
    /// Same steps as ReleaseResources.
    /// </summary>
    public void ReleaseResourcesNow()
    {
        Stop();
        if (eventDispatcher != null)
        {
            eventDispatcher.liq();
            eventDispatcher = null;
        }

        playerBackend.luk(null);
    }

    /// <summary>
    /// Loops until StopCoroutine ends it, yielding once per Unity frame; Stop and Pause call
    /// StopCoroutine.
    /// </summary>
    private IEnumerator CreateFrameLoop()
    {
        for (; ; )
        {
            // New-frame work runs only when the backend's counter changed since the last
            // iteration.
            if (GetCurrentFrame() != lastFrameCounter)
            {
                lastFrameCounter = GetCurrentFrame();
                UpdateFrameRate();
                if (frameBuffer == null)
                {
                    // A nonzero lna() fixes the buffer size. For example, (640,360) gives a
                    // 640×360 buffer. Zero falls back to the video size, which here comes from the
                    // backend because frameBuffer is still null.
                    int width = (int) options.lna().x;
                    int height = (int) options.lna().y;
                    if (options.lna() == Vector2.zero)
                    {
                        width = GetVideoWidth();
                        height = GetVideoHeight();
                    }

                    frameBuffer = new nm(width, height);
                    // The buffer's lft value and its width and height are handed to the backend's
                    // lvj.
                    playerBackend.lvj(frameBuffer.lft(), frameBuffer.lfm(), frameBuffer.lfn());
                }

                if (!isTextureCreated)
                {
                    if (videoTexture != null)
                    {
                        UnityEngine.Object.Destroy(videoTexture);
                        videoTexture = null;
                    }

                    // The texture is sized from the buffer, not the video, and applied to the
                    // target renderers before its native pointer goes to lvi.
                    videoTexture = oo.lls(frameBuffer.lfm(), frameBuffer.lfn());
                    oo.llq(videoTexture, targetRenderers);

                    playerBackend.lvi(videoTexture.GetNativeTexturePtr());
                    isTextureCreated = true;
                    // Cleared so the newly created texture gets its own ImageReady event.
                    isImageReadySent = false;
                }

                playerBackend.lvo();

                // Schedules the backend's render callback, lvl, on Unity's render thread, with luf
                // as the event id.
                GL.IssuePluginEvent(playerBackend.lvl(), playerBackend.luf());

                if (!isImageReadySent)
                {
                    eventDispatcher.lim(MediaPlayerEvent.ImageReady, videoTexture);
                    isImageReadySent = true;
                }
            }

            // Readiness is polled on every iteration, even when no new frame arrived.
            if (playerBackend.lvm(null))
            {
                if (!isPrepared)
                {
                    isPrepared = true;
                    if (startPaused)
                    {
                        eventDispatcher.lin(MediaPlayerEvent.Paused, MediaPlayerEvent.Prepared, new Vector2(GetVideoWidth(), GetVideoHeight()));
                        // Pause stops this coroutine from within itself only when there are no
                        // target renderers.
                        Pause();
                    }
                    else
                    {
                        eventDispatcher.lim(MediaPlayerEvent.Prepared, new Vector2(GetVideoWidth(), GetVideoHeight()));
                        eventDispatcher.lil(MediaPlayerEvent.Playing);
                    }
                }
            }

            yield return null;
        }
    }

    /// <summary>
    /// Only the new-frame branch calls this, so a window closes on the first new frame after at
    /// least one second. For example, Time.time 3.2 and a timestamp of 2.0 give 1.2. A counter of
    /// 150 and framesAtLastSample of 120 then give a frameRate of 30. If Time.time is not past the
    /// timestamp, elapsed counts as 0.
    /// </summary>
    private void UpdateFrameRate()
    {
        float elapsed = Time.time;
        elapsed = elapsed > frameRateTimestamp ? elapsed - frameRateTimestamp : 0;
        if (elapsed >= 1)
        {
            frameRate = GetCurrentFrame() - framesAtLastSample;
            framesAtLastSample = GetCurrentFrame();
            frameRateTimestamp = Time.time;
        }
    }

    /// <summary>
    /// Read straight from the backend's luz; the loop compares it with lastFrameCounter.
    /// </summary>
    public int GetCurrentFrame()
    {
        return playerBackend.luz(null);
    }

    /// <summary>
    /// Returns the same luz value as GetCurrentFrame.
    /// </summary>
    public int GetFrameCount()
    {
        return playerBackend.luz(null);
    }

    /// <summary>
    /// Starts from the backend's lux. Once a buffer exists, its width replaces that value when lux
    /// is at most 0 or the options request a size. For example, requested (1280,720) with a backend
    /// width of 1920 gives 1280.
    /// </summary>
    public int GetVideoWidth()
    {
        var width = playerBackend.lux(null);
        if (frameBuffer != null)
        {
            if (width <= 0 || options.lna() != Vector2.zero)
            {
                width = frameBuffer.lfm();
            }
        }

        return width;
    }

    public int GetVideoWidthAlt()
    {
        var width = playerBackend.lux(null);
        if (frameBuffer != null)
        {
            if (width <= 0 || options.lna() != Vector2.zero)
            {
                width = frameBuffer.lfm();
            }
        }

        return width;
    }

    /// <summary>
    /// Height follows the same rule as GetVideoWidth, using luy and the buffer's height.
    /// </summary>
    public int GetVideoHeight()
    {
        var height = playerBackend.luy(null);
        if (frameBuffer != null)
        {
            if (height <= 0 || (options.lna() != Vector2.zero))
            {
                height = frameBuffer.lfn();
            }
        }

        return height;
    }

    public int GetVideoHeightAlt()
    {
        var height = playerBackend.luy(null);
        if (frameBuffer != null)
        {
            if (height <= 0 || (options.lna() != Vector2.zero))
            {
                height = frameBuffer.lfn();
            }
        }

        return height;
    }

    public Vector2 GetVideoSize()
    {
        return new Vector2(GetVideoWidth(), GetVideoHeight());
    }

    public Vector2 GetVideoResolution()
    {
        return new Vector2(GetVideoWidth(), GetVideoHeight());
    }

    public float GetPlaybackRate()
    {
        return playerBackend.lup(null);
    }

    public float GetRate()
    {
        return playerBackend.lup(null);
    }

    public void SetPlaybackRate(float rate)
    {
        playerBackend.luq(rate, null);
    }

    public void ApplyPlaybackRate(float rate)
    {
        playerBackend.luq(rate, null);
    }

    public float GetVolume()
    {
        return playerBackend.lur(null);
    }

    public float GetVolumeLevel()
    {
        return playerBackend.lur(null);
    }

    public void ApplyVolume(float volume)
    {
        playerBackend.lus(volume, null);
    }

    public void SetVolume(float volume)
    {
        playerBackend.lus(volume, null);
    }

    /// <summary>
    /// While muted the remembered track is returned, because the backend sits on track 0.
    /// </summary>
    public int GetAudioTrack()
    {
        if (isMuted)
        {
            return savedAudioTrack;
        }

        return playerBackend.lut(null);
    }

    public int GetAudioTrackNumber()
    {
        if (isMuted)
        {
            return savedAudioTrack;
        }

        return playerBackend.lut(null);
    }

    /// <summary>
    /// While muted the choice is only remembered and applied on unmute.
    /// </summary>
    public void SetAudioTrackIndex(int track)
    {
        if (isMuted)
        {
            savedAudioTrack = track;
            return;
        }

        playerBackend.luu(track, null);
    }

    public void SetAudioTrackNumber(int track)
    {
        if (isMuted)
        {
            savedAudioTrack = track;
            return;
        }

        playerBackend.luu(track, null);
    }

    /// <summary>
    /// Muting clears isMuted first so GetAudioTrack and SetAudioTrackIndex reach the backend, saves
    /// the track, switches to 0, then sets the flag. Unmuting restores the saved track if it is at
    /// least 0. For example, track 2 muted gives saved 2 and backend 0. Choosing 3 while muted
    /// saves 3, and unmuting applies 3.
    /// </summary>
    public void SetMuted(bool mute)
    {
        if (mute)
        {
            isMuted = false;
            savedAudioTrack = GetAudioTrack();
            SetAudioTrackIndex(0);
            isMuted = true;
        }
        else
        {
            isMuted = false;
            if (savedAudioTrack >= 0)
            {
                SetAudioTrackIndex(savedAudioTrack);
            }
        }
    }

    /// <summary>
    /// Same muting logic as SetMuted.
    /// </summary>
    public void SetMutedFlag(bool mute)
    {
        if (mute)
        {
            isMuted = false;
            savedAudioTrack = GetAudioTrack();
            SetAudioTrackIndex(0);
            isMuted = true;
        }
        else
        {
            isMuted = false;
            if (savedAudioTrack >= 0)
            {
                SetAudioTrackIndex(savedAudioTrack);
            }
        }
    }

    public bool IsMuted()
    {
        return isMuted;
    }

    public bool GetMutedFlag()
    {
        return isMuted;
    }

    /// <summary>
    /// The backend's lvk is called first; the bytes then come from the frame buffer the loop
    /// allocates on the first new frame.
    /// </summary>
    public byte[] GetFrameData()
    {
        playerBackend.lvk();
        return frameBuffer.lfq();
    }

    public byte[] GetFrameDataCopy()
    {
        playerBackend.lvk();
        return frameBuffer.lfq();
    }

    /// <summary>
    /// Forwarded from the backend's lun; SetPlaybackPosition passes its value to luo.
    /// </summary>
    public long GetPlaybackPosition()
    {
        return playerBackend.lun(null);
    }

    public long GetBufferLength()
    {
        return playerBackend.lun(null);
    }

    public void SetPlaybackPosition(long position)
    {
        playerBackend.luo(position, null);
    }

    public void SeekTo(long position)
    {
        playerBackend.luo(position, null);
    }

    public long GetBufferedLength()
    {
        return playerBackend.lum(null);
    }

    /// <summary>
    /// Length 3,723,004 ms gives "01:02:03:004", or "01:02:03" without milliseconds. TimeSpan.Hours
    /// drops whole days, so 25 hours shows as 01.
    /// </summary>
    public string FormatDuration(bool withMilliseconds)
    {
        System.TimeSpan t = System.TimeSpan.FromMilliseconds(Length);
        string format = withMilliseconds ? "{0:D2}:{1:D2}:{2:D2}:{3:D3}" : "{0:D2}:{1:D2}:{2:D2}";
        return string.Format(format, t.Hours, t.Minutes, t.Seconds, t.Milliseconds);
    }

    public string FormatTimecode(bool withMilliseconds)
    {
        System.TimeSpan t = System.TimeSpan.FromMilliseconds(Length);
        string format = withMilliseconds ? "{0:D2}:{1:D2}:{2:D2}:{3:D3}" : "{0:D2}:{1:D2}:{2:D2}";
        return string.Format(format, t.Hours, t.Minutes, t.Seconds, t.Milliseconds);
    }

    public string GetMediaPath()
    {
        return mediaPath;
    }

    public string GetMediaLocation()
    {
        return mediaPath;
    }

    /// <summary>
    /// Stores the raw path; the backend's lug receives the oo.llx result.
    /// </summary>
    public void SetMediaPath(string path)
    {
        mediaPath = path;
        playerBackend.lug(oo.llx(mediaPath), null);
    }

    public void SetMediaLocation(string path)
    {
        mediaPath = path;
        playerBackend.lug(oo.llx(mediaPath), null);
    }

    /// <summary>
    /// True for any non-null, non-empty path.
    /// </summary>
    public bool HasMediaPath()
    {
        return mediaPath != null && !string.IsNullOrEmpty(mediaPath.ToString());
    }

    public bool HasMediaSource()
    {
        return mediaPath != null && !string.IsNullOrEmpty(mediaPath.ToString());
    }

    public bool IsStartedFlag()
    {
        return isStarted;
    }

    public bool HasStarted()
    {
        return isStarted;
    }

    public bool IsPreparedState()
    {
        return isPrepared;
    }

    public bool IsPreparedFlagValue()
    {
        return isPrepared;
    }

    public float GetFrameRateValue()
    {
        return frameRate;
    }

    public float GetFrameRateAlt()
    {
        return frameRate;
    }

    public MediaPlayerEvent GetCurrentState()
    {
        return playerBackend.lva();
    }

    public MediaPlayerEvent GetPlaybackState()
    {
        return playerBackend.lva();
    }

    public object GetNativeSurface()
    {
        return playerBackend.lvb();
    }

    public object GetNativeSurfaceObject()
    {
        return playerBackend.lvb();
    }

    public object GetNativeObject()
    {
        return playerBackend.lvn();
    }

    public object GetNativeObjectAlt()
    {
        return playerBackend.lvn();
    }

    public PlaybackOptions GetEventDispatcher()
    {
        return eventDispatcher;
    }

    public PlaybackOptions GetDispatcher()
    {
        return eventDispatcher;
    }

    public PlaybackConfig GetPlayerOptions()
    {
        return options;
    }

    public PlaybackConfig GetDisplayOptions()
    {
        return options;
    }

    public AndroidOptions GetOptionsHolder()
    {
        return options;
    }

    public AndroidOptions GetSourceOptions()
    {
        return options;
    }

    public GameObject[] GetTargetRenderers()
    {
        return targetRenderers;
    }

    public GameObject[] GetTargetRenderersCopy()
    {
        return targetRenderers;
    }

    /// <summary>
    /// Reapplies the current texture to the new renderers. Whether the array is null also decides
    /// whether Pause stops the frame loop.
    /// </summary>
    public void SetTargetRenderers(GameObject[] renderers)
    {
        targetRenderers = renderers;
        oo.llq(videoTexture, targetRenderers);
    }

    public void AssignTargetRenderers(GameObject[] renderers)
    {
        targetRenderers = renderers;
        oo.llq(videoTexture, targetRenderers);
    }

    public MediaItem[] GetItems()
    {
        return playerBackend.luc(null);
    }

    public MediaItem[] GetVideoTracksCopy()
    {
        return playerBackend.luc(null);
    }

    /// <summary>
    /// Picks the item whose lta matches the backend's lud id. SingleOrDefault gives the default
    /// value when none matches and throws InvalidOperationException when several do.
    /// </summary>
    public MediaItem GetCurrentItem()
    {
        int trackId = playerBackend.lud(null);
        return GetItems().Where(item => item.lta() == trackId).SingleOrDefault();
    }

    public MediaItem FindVideoTrackAlt()
    {
        int trackId = playerBackend.lud(null);
        return GetItems().Where(item => item.lta() == trackId).SingleOrDefault();
    }

    /// <summary>
    /// Passes only the item's lta id to the backend's lue.
    /// </summary>
    public void SetCurrentItem(MediaItem item)
    {
        playerBackend.lue(item.lta(), null);
    }

    public void SetAudioTrackSelection(MediaItem item)
    {
        playerBackend.lue(item.lta(), null);
    }

    public MediaItem[] GetSources()
    {
        return playerBackend.lvc(null);
    }

    public MediaItem[] GetAudioTracksCopy()
    {
        return playerBackend.lvc(null);
    }

    /// <summary>
    /// Same lookup as GetCurrentItem, over lvc's list using lvd's id.
    /// </summary>
    public MediaItem GetCurrentSource()
    {
        int trackId = playerBackend.lvd(null);
        return GetSources().Where(item => item.lta() == trackId).SingleOrDefault();
    }

    public MediaItem FindAudioTrackAlt()
    {
        int trackId = playerBackend.lvd(null);
        return GetSources().Where(item => item.lta() == trackId).SingleOrDefault();
    }

    /// <summary>
    /// Passes only the item's lta id to the backend's lve.
    /// </summary>
    public void SetCurrentSource(MediaItem item)
    {
        playerBackend.lve(item.lta(), null);
    }

    public void SetSubtitleTrackCopy(MediaItem item)
    {
        playerBackend.lve(item.lta(), null);
    }

    /// <summary>
    /// Decided entirely by the backend's lvp.
    /// </summary>
    public bool IsSourceSupported(Uri uri)
    {
        return playerBackend.lvp(uri);
    }

    public bool CanPlayUri(Uri uri)
    {
        return playerBackend.lvp(uri);
    }
}
