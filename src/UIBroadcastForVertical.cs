/*
 * Polls the lobby's marquee queue every tenth frame and shows one message at a time. Each message
 * is checked against the current game id and per-game rules, then scrolled right to left across
 * both the horizontal and vertical roots with DOTween. bPlaying blocks new messages while one is
 * scrolling. When a horizontal or vertical tween finishes, its completion callback clears the flag
 * and pulls the next message. If none is accepted, that callback hides its root.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIBroadcastForVertical : MonoBehaviour
{
    /// <summary>
    /// "-1" means unset, and Start then replaces it with the active scene's name, so game ids are
    /// compared as strings.
    /// </summary>
    public string mCurGameId = "-1";

    [SerializeField]
    private GameObject m_ShowRootH;

    [SerializeField]
    private GameObject m_ShowRootV;

    [SerializeField]
    private Text m_ValueTextH;

    [SerializeField]
    private Text m_ValueTextV;

    /// <summary>
    /// Set when a message starts and cleared in the tween's OnComplete; while set, CheckMessage
    /// leaves the queue untouched.
    /// </summary>
    private bool bPlaying = false;

    private DG.Tweening.Tweener _showHTw;

    private DG.Tweening.Tweener _showVTw;


    // Use this for initialization
    void Start ()
    {
        if (mCurGameId == "-1")
        {
            mCurGameId = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Polling on every tenth frame rather than every frame; at 60 fps that is six checks a
        // second.
        if(Time.frameCount % 10 == 0)
        {
            CheckMessage();
        }
    }

    private bool CheckMessage()
    {
        if (LMMonoSingleton<LobbyManager>.GetInstance().MarqueeQueue().Count <= 0 || this.bPlaying)
        {
            return false;
        }
        string value = LMMonoSingleton<LobbyManager>.GetInstance().MarqueeQueue().Dequeue();
        if (string.IsNullOrEmpty(value))
        {
            return false;
        }
        // Messages begin with a game id of mCurGameId's length; a leading '0' accepts the message
        // in any game. Example: id "7", message "724Win" gives prefix "7", which is stripped to
        // leave "24Win".
        string b = value.Substring(0, this.mCurGameId.Length);
        if (value[0] != '0' && b != this.mCurGameId)
        {
            value = null;
            return false;
        }
        value = value.Remove(0, this.mCurGameId.Length);
        // Game 7's table filter runs before game 17's backtick split, and either can drop the
        // message after it has already been dequeued.
        if (!this.FilterByTableType(ref value))
        {
            return false;
        }
        if (!this.ExtractGame17Prefix(ref value))
        {
            return false;
        }
        this.bPlaying = true;
        this.Play(value);
        return true;
    }

    public void ShowBroadcast(string s)
    {
        // Only the text before the first '^' is scrolled; in game 6 the second piece is also
        // handed to ShowJappyByCode.
        string[] array = s.Split(new char[]
        {
            '^'
        });
        if (this.mCurGameId.CompareTo("6") == 0 && array.Length >= 2 && UIGame6Root.GetInstance() != null)
        {
            UIGame6Root.GetInstance().ShowJappyByCode(array[1]);
        }
        // Kill(false) stops earlier tweens without running their OnComplete, so an old tween
        // cannot clear bPlaying or pull a message.
        if (this._showHTw != null)
        {
            this._showHTw.Kill(false);
        }
        if (this._showVTw != null)
        {
            this._showVTw.Kill(false);
        }
        this._showHTw = this.ShowMessage(this.m_ValueTextH, this.m_ShowRootH, array[0]);
        this._showVTw = this.ShowMessage(this.m_ValueTextV, this.m_ShowRootV, array[0]);
    }

    public void OnBroadcastStarted(string s)
    {
    }

    private bool ExtractGame17Prefix(ref string a)
    {
        bool result = true;
        if (this.mCurGameId.Equals("17"))
        {
            // In game 17, text before the first backtick goes to the win sound and the part after
            // becomes the message; without a backtick the text is kept.
            string[] array = a.Split(new char[]
            {
                '`'
            });
            if (array.Length > 1)
            {
                if (Evrolia.UIGame17Root.Instance() != null)
                {
                    Evrolia.UIGame17Root.Instance().PlayGambleWinSound2(array[0]);
                }
                a = array[1];
            }
            else
            {
                a = array[0];
            }
        }
        return result;
    }

    private bool FilterByTableType(ref string a)
    {
        bool result = true;
        // In game 7 a two-character prefix must match the current table: "24", "36" or "50" per
        // table type, "00" for any table, anything else is dropped. Example: "36Win" at table T36
        // becomes "Win".
        if (this.mCurGameId.Equals("7"))
        {
            if (a.StartsWith("24"))
            {
                if (Game7.UIGame7Root.Instance.CurTableType != Game7.enTableType.T24)
                {
                    a = null;
                    result = false;
                }
            }
            else if (a.StartsWith("36"))
            {
                if (Game7.UIGame7Root.Instance.CurTableType != Game7.enTableType.T36)
                {
                    a = null;
                    result = false;
                }
            }
            else if (a.StartsWith("50"))
            {
                if (Game7.UIGame7Root.Instance.CurTableType != Game7.enTableType.T50)
                {
                    a = null;
                    result = false;
                }
            }
            else if (a.StartsWith("00"))
            {
                result = true;
            }
            else
            {
                a = null;
                result = false;
            }
            if (result)
            {
                a = a.Remove(0, 2);
            }
        }
        return result;
    }

    private void OnDestroy()
    {
        this.m_ValueTextH = null;
        this.m_ValueTextV = null;
    }

    public void Play(string a)
    {
        string[] array = a.Split(new char[]
        {
            '^'
        });
        if (this.mCurGameId.CompareTo("6") == 0 && array.Length >= 2 && UIGame6Root.GetInstance() != null)
        {
            UIGame6Root.GetInstance().ShowJappyByCode(array[1]);
        }
        if (this._showHTw != null)
        {
            this._showHTw.Kill(false);
        }
        if (this._showVTw != null)
        {
            this._showVTw.Kill(false);
        }
        this._showHTw = this.ShowMessage(this.m_ValueTextH, this.m_ShowRootH, array[0]);
        this._showVTw = this.ShowMessage(this.m_ValueTextV, this.m_ShowRootV, array[0]);
    }

    public void OnMessageReceived(string a)
    {
    }

    private DG.Tweening.Tweener ShowMessage(Text uiText, GameObject showObj, string msg)
    {
        if (uiText == null || showObj == null)
        {
            return null;
        }
        showObj.SetActive(true);
        uiText.text = msg;
        // The travel distance and start point use m_ValueTextH's parent width and preferred width
        // even when animating the vertical text.
        float x = this.m_ValueTextH.transform.parent.GetComponent<RectTransform>().rect.width;
        float num = 100f;
        float num2 = this.m_ValueTextH.preferredWidth + x + num;
        // Speed is 60 units per second. Example: parent width 800, text width 300 gives 1200
        // units, 20 seconds, start x 850, end x -350.
        float duration = num2 / 60f;
        float x2 = x + num / 2f;
        float endValue = -(uiText.preferredWidth + num / 2f);
        Vector3 anchoredPosition3D = uiText.rectTransform.anchoredPosition;
        anchoredPosition3D.x = x2;
        uiText.rectTransform.anchoredPosition = anchoredPosition3D;
        // The scroll repeats three times, and OnComplete fires only after the last loop.
        return uiText.rectTransform.DOAnchorPosX(endValue, duration, false).SetEase(DG.Tweening.Ease.Linear).SetLoops(3).OnComplete(delegate
        {
            this.bPlaying = false;
            if (!this.CheckMessage())
            {
                showObj.SetActive(false);
            }
        });
    }
}
