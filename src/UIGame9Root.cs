using UnityEngine;

/// <summary>
/// Game 9's table root, as far as the rest of the program reaches it: while it is on the scene the
/// heartbeat sends its logic sequence.
/// </summary>
public class UIGame9Root : MonoBehaviour
{
    private static UIGame9Root instance;

    private int logicSeq;

    public static UIGame9Root GetInstance()
    {
        return instance;
    }

    public int GetLogicSeq()
    {
        return logicSeq;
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
