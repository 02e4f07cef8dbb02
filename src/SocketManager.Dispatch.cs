using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class SocketManager
{
    /// <summary>
    /// The head of every server message: its command and, for a game message, the game id and the
    /// game's sub-command.
    /// </summary>
    [Serializable]
    private class MessageHead
    {
        public int cmd;
        public string gameid;
        public int subcmd;
    }

    /// <summary>
    /// Hands a received message to its handler: a game message by its game id and sub-command (the
    /// handlers of RegisterNamedHandler), any other by its command (RegisterIdHandler). A message no
    /// handler takes, or whose handler was cleared, is dropped.
    /// </summary>
    private static void DispatchMessage(string msg)
    {
        MessageHead head;
        try
        {
            head = JsonUtility.FromJson<MessageHead>(msg);
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("DispatchMessage: not a message: " + e.Message);
            return;
        }
        if (head == null)
        {
            return;
        }

        JsonEnvelope envelope = new JsonEnvelope();
        envelope.Id = (CommandCodes)head.cmd;
        envelope.Json = msg;

        MessageHandler handler = null;
        if (envelope.Id == CommandCodes.CMD_GAME_MESSAGE)
        {
            Dictionary<int, MessageHandler> gameHandlers;
            if (head.gameid != null && luaProtos.TryGetValue(head.gameid, out gameHandlers))
            {
                gameHandlers.TryGetValue(head.subcmd, out handler);
            }
        }
        else
        {
            Protos.TryGetValue(envelope.Id, out handler);
        }

        if (handler != null)
        {
            handler(envelope);
        }
    }
}
