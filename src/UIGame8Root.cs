using UnityEngine;

/// <summary>
/// Game 8's table root, as far as the rest of the program reaches it: while it is on the scene the
/// heartbeat sends its logic sequence, and the live stream page has it play the video's sound.
/// </summary>
public class UIGame8Root : UIGame9Root<UIGame8Root>
{
    [SerializeField]
    private AudioSource mVideoAudio;

    public void PlayVideoAudio()
    {
        if (!mVideoAudio.isPlaying)
        {
            mVideoAudio.Play();
        }
    }
}
