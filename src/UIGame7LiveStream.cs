using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The live video of a live table (roulette, and the dice tables 12 and 13): the stream plays into
/// this object's RawImage, with a wait picture until it runs. The table roots stop it on entering a
/// room and start it with the address the server sends. Same job as UILotteryLiveStream for the
/// lottery.
/// </summary>
public class UIGame7LiveStream : MonoBehaviour
{
    [SerializeField]
    private Texture2D m_WaiteTexture;

    private UniversalMediaPlayer m_UMPPlayer;
    private RawImage m_RawImage;

    private UniversalMediaPlayer Player
    {
        get
        {
            if (m_UMPPlayer == null)
            {
                m_UMPPlayer = GetComponent<UniversalMediaPlayer>();
                if (m_UMPPlayer == null)
                {
                    m_UMPPlayer = gameObject.AddComponent<UniversalMediaPlayer>();
                }
                m_RawImage = GetComponent<RawImage>();
            }
            return m_UMPPlayer;
        }
    }

    /// <summary>
    /// Points the player at the stream address; only a new address restarts it, so the address
    /// sent again with every round start does not break a running stream.
    /// </summary>
    internal void InitStreamUrl(string url, bool autoPlay)
    {
        if (string.IsNullOrEmpty(url) || Player.path == url)
        {
            return;
        }
        Player.SetPath(url, autoPlay);
        if (m_RawImage != null)
        {
            m_RawImage.enabled = true;
            m_RawImage.texture = m_WaiteTexture;
        }
    }

    /// <summary>
    /// Stops the stream of the room left and forgets its address, so the next room's address
    /// starts it again.
    /// </summary>
    internal void GoOutRoom()
    {
        Player.SetPath(string.Empty, false);
        if (m_RawImage != null)
        {
            m_RawImage.texture = null;
        }
    }

    private void OnDestroy()
    {
        if (m_UMPPlayer != null)
        {
            m_UMPPlayer.Stop();
        }
        m_UMPPlayer = null;
        m_RawImage = null;
    }
}
