/*
 * Lets a lottery room view show or clear a room, set its player count, and report its id and
 * elapsed time.
 */
using LotteryProto;

public interface IRoomView
{
	void SetPlayerCount(int count);

	void ClearRoom();

	void ShowRoom(LotteryProto.oneRoom room);

	int GetRoomId();

	float GetElapsedTime();
}
