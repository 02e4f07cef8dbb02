using UnityEngine;

/// <summary>
/// Game 9's table root, as far as the rest of the program reaches it: while it is on the scene the
/// heartbeat sends its logic sequence.
/// </summary>
public class UIGame9Root : UIGame9Root<UIGame9Root>
{
}

/// <summary>
/// The table root of one of the Bandar games (8 to 11), T being the root's own type: while it is on
/// the scene the heartbeat sends the sequence of its game's last message, which LobbyManager keeps
/// as it hands each message on, from the room data's on entry.
/// </summary>
public class UIGame9Root<T> : MonoBehaviour where T : UIGame9Root<T>
{
    private static T instance;

    public static T GetInstance()
    {
        return instance;
    }

    public int GetLogicSeq()
    {
        return LMMonoSingleton<LobbyManager>.GetInstance().get_StatusCode();
    }

    void Awake()
    {
        instance = (T)this;
        ClientProto.SC_CMD_ROOM_ENTER_body body = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        if (body != null && !string.IsNullOrEmpty(body.roomInfo.fixRoomPrivate))
        {
            LMMonoSingleton<LobbyManager>.GetInstance().SetRoundSeq(JsonUtility.FromJson<BandarQProto.PveRoomBandarQInfo>(body.roomInfo.fixRoomPrivate).gameStatus.logicSeq);
        }
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
