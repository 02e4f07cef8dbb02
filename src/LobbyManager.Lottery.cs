using UnityEngine;

public partial class LobbyManager : LMMonoSingleton<LobbyManager>
{
    /// <summary>
    /// The lottery's reply to the bets sent (game "40", sub 1): handed on as a GameCommand with
    /// event type 1 on channel 9, like the other lottery messages; UIGame40Root takes it.
    /// </summary>
    private void OnLotteryMessage(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE gameMessage = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            LotteryProto.SC_SUBS_SEND_BET sendBet = JsonUtility.FromJson<LotteryProto.SC_SUBS_SEND_BET>(gameMessage.body.privatedata);
            GameCommand command = new GameCommand
            {
                eventtype = 1,
                sendBet = sendBet
            };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, command);
        }
    }
}
