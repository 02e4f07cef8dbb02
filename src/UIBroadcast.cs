/*
 * Shows lobby marquee messages as text scrolling leftward across showRoot. Every tenth frame
 * Update asks SetBroadCast to take one message from LobbyManager's marquee queue. It drops
 * messages that carry another game's id prefix and strips the prefix. The game 7 and game 17
 * filters may then reject or rewrite the text before Play starts a three-loop DOTween scroll. The
 * bPlaying flag stops a second message from starting mid-scroll, and the tween's completion clears
 * it and tries the next message.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIBroadcast : MonoBehaviour
{
    [SerializeField]
    GameObject showRoot;

    [SerializeField]
    Text mValueText = null;
    /// <summary>
    /// Set before Play and cleared only in SetBroadcastOver, so SetBroadCast dequeues nothing while
    /// a scroll runs.
    /// </summary>
    private bool bPlaying;

    /// <summary>
    /// "-1" marks an unset id, which Start replaces with the active scene name; queued messages are
    /// matched against it as a prefix.
    /// </summary>
    public string mCurGameId = "-1";

    public void Play(string value)
    {
        showRoot.SetActive(true);
        // Text after a '^' is not displayed; for game 6 the second part is passed on as a code.
        string[] values = value.Split('^');
        value = values[0];

        mValueText.text = value;
        // The run is the text width plus 532 units, moved at 60 units a second: a 668-wide text
        // gives 1200 units, so x goes from 480 to -720 in 20 seconds per loop.
        float totalWidth = mValueText.preferredWidth + 432 + 100;
        float mTimer = totalWidth / 60;
        Debug.LogError("fTotalWidth:" + mValueText.preferredWidth);
        mValueText.rectTransform.localPosition = new Vector3(480, mValueText.rectTransform.localPosition.y, mValueText.rectTransform.localPosition.z);
        mValueText.rectTransform.DOLocalMoveX(480 - totalWidth, mTimer).SetEase(Ease.Linear).SetLoops(3).OnComplete(SetBroadcastOver);
        if (mCurGameId.CompareTo("6") == 0 && values.Length >= 2)
        {
            if (UIGame6Root.GetInstance() != null)
            {
                UIGame6Root.GetInstance().ShowJappyByCode(values[1]);
            }
        }
        else if (mCurGameId.CompareTo("30") == 0)
        {
            if (UIGame30Root.GetInstance() != null)
            {
                UIGame30Root.GetInstance().UpdateJDTGValue(LMMonoSingleton<LobbyManager>.GetInstance().RoomStatus);
            }
            // For game 30 the selected room is reset to 0 on every broadcast, after the room
            // status is pushed to the game UI.
            LMMonoSingleton<LobbyManager>.GetInstance().set_SelectedRoomId(0);
        }
    }

    void Start()
    {
        if (mCurGameId == "-1")
        {
            mCurGameId = SceneManager.GetActiveScene().name;
        }
    }

    void Update()
    {
        if (Time.frameCount % 10 == 0)
        {
            SetBroadCast();
        }
    }

    public void OnMessageReceived(string message)
    {
    }

    public void OnMessageAcknowledged(string message)
    {
    }

    // 广播是否属于Game7并且当前房间也是这个接口
    private bool BroadcastPassGame7(ref string value)
    {
        bool pass = true;

        if (mCurGameId.Equals("7"))
        {
            // After the game id is stripped, game 7 messages carry a two-character table code.
            // "24", "36" or "50" pass only at a table of that type, "00" passes at any table, and
            // anything else is dropped. Example: "724Hi" becomes "24Hi", then "Hi" at a T24 table.
            if (value.StartsWith("24"))
            {
                if (Game7.UIGame7Root.Instance.CurTableType != Game7.enTableType.T24)
                {
                    value = null;
                    pass = false;
                }
            }
            else if (value.StartsWith("36"))
            {
                if (Game7.UIGame7Root.Instance.CurTableType != Game7.enTableType.T36)
                {
                    value = null;
                    pass = false;
                }
            }
            else if (value.StartsWith("50"))
            {
                if (Game7.UIGame7Root.Instance.CurTableType != Game7.enTableType.T50)
                {
                    value = null;
                    pass = false;
                }
            }
            else if (value.StartsWith("00"))
            {
                pass = true;
            }
            else
            {
                value = null;
                pass = false;
            }

            if (value != null)
            {
                value = value.Remove(0, 2);
            }
        }

        return pass;
    }

    void OnDestroy()
    {
        mValueText = null;
    }

    private bool BroadcastPassEvrolia(ref string value)
    {
        bool pass = true;
        if (mCurGameId.Equals("17"))
        {
            // For game 17 the part before '^' goes to PlayGambleWinSound2 and the part after
            // becomes the text; without a '^' the whole text is kept.
            string[] splitStrs = value.Split('^');
            if (splitStrs.Length > 1)
            {
                if (Evrolia.UIGame17Root.Instance() != null)
                {
                    Evrolia.UIGame17Root.Instance().PlayGambleWinSound2(splitStrs[0]);
                }

                value = splitStrs[1];
            }
            else
            {
                value = splitStrs[0];
            }
        }
        return pass;
    }

    private void SetBroadcastOver()
    {
        bPlaying = false;
        // If the next message is rejected or the queue is empty, the banner is hidden; Update
        // picks up any remaining entries later.
        if (!SetBroadCast())
        {
            showRoot.SetActive(false);
        }
    }

    private bool SetBroadCast()
    {
        if (LMMonoSingleton<LobbyManager>.GetInstance().MarqueeQueue().Count > 0 && !bPlaying)
        {
            string value = LMMonoSingleton<LobbyManager>.GetInstance().MarqueeQueue().Dequeue();
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            // A leading '0' skips the prefix check, but mCurGameId.Length characters are still
            // removed, so such messages must reserve that many leading characters.
            if (value[0] != '0')
            {
                if (!value.StartsWith(mCurGameId))
                {
                    value = null;
                    return false;
                }
            }

            value = value.Remove(0, mCurGameId.Length);
            if (!BroadcastPassGame7(ref value))
            {
                return false;
            }

            if (!BroadcastPassEvrolia(ref value))
            {
                return false;
            }

            bPlaying = true;
            Play(value);
            return true;
        }
        return false;
    }

    public void PlayMessage(string value)
    {
        // Same display steps as Play, but called directly rather than through the queue, so it
        // neither filters the text nor sets bPlaying.
        showRoot.SetActive(true);
        string[] values = value.Split('^');
        value = values[0];

        mValueText.text = value;
        float totalWidth = mValueText.preferredWidth + 432 + 100;
        float mTimer = totalWidth / 60;
        Debug.LogError("fTotalWidth:" + mValueText.preferredWidth);
        mValueText.rectTransform.localPosition = new Vector3(480, mValueText.rectTransform.localPosition.y, mValueText.rectTransform.localPosition.z);
        mValueText.rectTransform.DOLocalMoveX(480 - totalWidth, mTimer).SetEase(Ease.Linear).SetLoops(3).OnComplete(SetBroadcastOver);
        if (mCurGameId.CompareTo("6") == 0 && values.Length >= 2)
        {
            if (UIGame6Root.GetInstance() != null)
            {
                UIGame6Root.GetInstance().ShowJappyByCode(values[1]);
            }
        }
        else if (mCurGameId.CompareTo("30") == 0)
        {
            if (UIGame30Root.GetInstance() != null)
            {
                UIGame30Root.GetInstance().UpdateJDTGValue(LMMonoSingleton<LobbyManager>.GetInstance().RoomStatus);
            }
            LMMonoSingleton<LobbyManager>.GetInstance().set_SelectedRoomId(0);
        }
    }
}
