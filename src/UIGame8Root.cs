using UnityEngine;

/// <summary>
/// Game 8's table root, as far as the rest of the program reaches it: while it is on the scene the
/// heartbeat sends its logic sequence, and the live stream page has it play the video's sound.
/// </summary>
public class UIGame8Root : MonoBehaviour
{
    private static UIGame8Root instance;

    [SerializeField]
    private AudioSource mVideoAudio;

    private int logicSeq;

    public static UIGame8Root GetInstance()
    {
        return instance;
    }

    public int GetLogicSeq()
    {
        return logicSeq;
    }

    public void PlayVideoAudio()
    {
        if (!mVideoAudio.isPlaying)
        {
            mVideoAudio.Play();
        }
    }

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
