using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sound effects and its background music. Clips are loaded from Resources under
/// "Sound/" by the names the sound tables give (LocManager's sound lookups) or, for the lobby's own
/// sounds, by the SoundIds4 member name.
/// The settings are read from PlayerPrefs each time: a stored value above 0 means the sound or the
/// music is switched off, 0 or a missing key means on.
/// </summary>
public class SoundManager : LMMonoSingleton<SoundManager>
{
    const string SoundFolder = "Sound/";

    private AudioSource mMusicSource;
    private AudioSource mEffectSource;
    // Looping effects, one source each, so that Stop can end one by name.
    private Dictionary<string, AudioSource> mLoopSources = new Dictionary<string, AudioSource>();
    private Dictionary<string, AudioClip> mClips = new Dictionary<string, AudioClip>();
    // Set by PauseMusic so that a settings refresh does not restart music paused on purpose.
    private bool mMusicPaused = false;

    void Awake()
    {
        mMusicSource = gameObject.AddComponent<AudioSource>();
        mMusicSource.loop = true;
        mEffectSource = gameObject.AddComponent<AudioSource>();
        mEffectSource.loop = false;
    }

    #region 音效
    /// <summary>
    /// Plays an effect once. Nothing is played while sound is switched off or the name is empty.
    /// </summary>
    public void PlaySound(string name)
    {
        AudioClip clip = IsSoundOn() ? LoadClip(name) : null;
        if (clip == null)
        {
            return;
        }
        mEffectSource.clip = clip;
        mEffectSource.Play();
    }

    public void PlaySound(SoundIds4 id)
    {
        PlaySound(id.ToString());
    }

    /// <summary>
    /// Plays an effect over and over until Stop is called with the same name. Starting a name that
    /// already loops leaves it running.
    /// </summary>
    public void PlaySync(string name)
    {
        AudioClip clip = IsSoundOn() ? LoadClip(name) : null;
        if (clip == null)
        {
            return;
        }
        AudioSource source;
        if (!mLoopSources.TryGetValue(name, out source))
        {
            source = gameObject.AddComponent<AudioSource>();
            source.loop = true;
            mLoopSources.Add(name, source);
        }
        if (source.clip == clip && source.isPlaying)
        {
            return;
        }
        source.clip = clip;
        source.Play();
    }

    /// <summary>
    /// Stops the effect of that name, whether it loops or was played once.
    /// </summary>
    public void Stop(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return;
        }
        AudioSource source;
        if (mLoopSources.TryGetValue(name, out source))
        {
            source.Stop();
        }
        AudioClip clip;
        if (mClips.TryGetValue(name, out clip) && mEffectSource.clip == clip)
        {
            mEffectSource.Stop();
        }
    }
    #endregion

    #region 背景音乐
    /// <summary>
    /// Makes the named track the background music. It is heard only while music is switched on;
    /// otherwise it starts when the music setting is switched on again.
    /// </summary>
    public void PlayBG(string name, bool loop = true)
    {
        PlayMusicClip(LoadClip(name), loop);
    }

    public void PlayBG(SoundIds4 id, bool loop = true)
    {
        PlayBG(id.ToString(), loop);
    }

    public void CloseBackgroundSound()
    {
        mMusicPaused = false;
        mMusicSource.Stop();
        mMusicSource.clip = null;
    }

    /// <summary>
    /// Holds the music back, for example while a game plays a long effect of its own.
    /// </summary>
    public void PauseMusic()
    {
        mMusicPaused = true;
        mMusicSource.Pause();
    }

    /// <summary>
    /// Lets music held back by PauseMusic go on, if music is switched on.
    /// </summary>
    public void ResumeMusic()
    {
        mMusicPaused = false;
        if (IsMusicOn() && mMusicSource.clip != null && !mMusicSource.isPlaying)
        {
            mMusicSource.Play();
        }
    }

    public bool IsMusicPlaying()
    {
        return mMusicSource.isPlaying;
    }
    #endregion

    #region 设置
    /// <summary>
    /// Called after the music setting was saved: stops the music when it is off, and starts the
    /// current track again when it is on.
    /// </summary>
    public void RefreshMusicSetting()
    {
        if (!IsMusicOn())
        {
            mMusicSource.Stop();
        }
        else if (!mMusicPaused && mMusicSource.clip != null && !mMusicSource.isPlaying)
        {
            mMusicSource.Play();
        }
    }

    /// <summary>
    /// Called after the sound setting was saved: effects still running are muted while sound is
    /// off, and heard again when it is on.
    /// </summary>
    public void RefreshSoundSetting()
    {
        bool mute = !IsSoundOn();
        mEffectSource.mute = mute;
        foreach (AudioSource source in mLoopSources.Values)
        {
            source.mute = mute;
        }
    }

    public bool IsSoundOn()
    {
        return PlayerPrefs.GetInt(PlayerPrefKeys.SettingSoundKey, 0) <= 0;
    }

    public bool IsCloseSounds()
    {
        return !IsSoundOn();
    }

    /// <summary>
    /// Switches sound off and saves it, as the settings pages do.
    /// </summary>
    public void MuteSound()
    {
        PlayerPrefs.SetInt(PlayerPrefKeys.SettingSoundKey, 1);
        RefreshSoundSetting();
    }

    public void UnmuteSound()
    {
        PlayerPrefs.SetInt(PlayerPrefKeys.SettingSoundKey, 0);
        RefreshSoundSetting();
    }
    #endregion

    private bool IsMusicOn()
    {
        return PlayerPrefs.GetInt(PlayerPrefKeys.SettingMusicKey, 0) <= 0;
    }

    private void PlayMusicClip(AudioClip clip, bool loop)
    {
        if (clip == null)
        {
            return;
        }
        // The same track asked for again keeps playing instead of starting over.
        if (mMusicSource.clip == clip && mMusicSource.isPlaying)
        {
            return;
        }
        mMusicPaused = false;
        mMusicSource.Stop();
        mMusicSource.clip = clip;
        mMusicSource.loop = loop;
        if (IsMusicOn())
        {
            mMusicSource.Play();
        }
    }

    private AudioClip LoadClip(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        AudioClip clip;
        if (!mClips.TryGetValue(name, out clip))
        {
            clip = Resources.Load<AudioClip>(SoundFolder + name);
            if (clip != null)
            {
                mClips.Add(name, clip);
            }
        }
        return clip;
    }
}
