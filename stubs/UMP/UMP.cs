// Stand-in for the media player library UMP (UniversalMediaPlayer, UMP.AudioOutput): no streaming here;
// Play and Stop keep the playing state, audio outputs hand their calls to their AudioSource.
using System;
using UnityEngine;

public class UniversalMediaPlayer : MonoBehaviour
{
    public string path { get; private set; } = "";
    public bool isPlaying { get; private set; }

    public void SetPath(string path, bool autoPlay)
    {
        Stop();
        this.path = path ?? "";
        if (autoPlay) Play();
    }
    public void Play() { isPlaying = true; }
    public void Stop() { isPlaying = false; }
}

namespace UMP
{
    [RequireComponent(typeof(AudioSource))]
    public class AudioOutput : MonoBehaviour
    {
        public enum AudioChannels { Both, Left, Right }

        public int Id;
        public float[] Data { get; set; }
        public AudioSource AudioSource => GetComponent<AudioSource>();
        public event Action<int, float[], AudioChannels> AudioFilterReadListener;

        public void Init() { }
        public void Play() => AudioSource?.Play();
        public void Pause() => AudioSource?.Pause();
        public void Stop() => AudioSource?.Stop();
        public void RemoveAllListeners() { AudioFilterReadListener = null; }
    }
}
