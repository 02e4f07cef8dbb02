using System;
using UnityEngine;
using System.Net.Sockets; 

namespace AduQProto {
[Serializable]
public class CS_SUBS_IS_ONLINE {
	public int uniqueId; // 게임자 고유번호
}

[Serializable]
public class SC_SUBS_IS_ONLINE {
	public int uniqueId; // 게임자 고유번호
}

[Serializable]
public class SC_SUBS_SHOW_CARD {
	public int charId; // 캐릭터ID
	/// <summary>
	/// The card values are kept exactly as the server sends them.
	/// </summary>
	public int[] cardList;
}

[Serializable]
public class SC_SUBS_GAME_START {
	public ChairStatus[] playerIdList;// 요청자 리스트
	public int gameUniqueId; // 게임 고유번호
	public int button; //딜러 인덱스
	public int waitTime;//배팅남은시간. 배팅은 waitTime 동안
	public int[] shortHistory;//이전 라운드 승리자
	public int logicSeq;//서버참조용, 클라이언트에서는 사용금지.
}

[Serializable]
public class betSure {
	public int charId; // 캐릭터 고유번호
	public int bet;//내 배팅금액 + 총몇명
	public int totalJetton;//총몇명
	public int allPacketJetton;//전체 라운드 총 배팅금액 전부
}

[Serializable]
public class SC_SUBS_GAME_STOP_BET {
	public GameStatus gameStatus;//배팅종료. playing으로 변경
	/// <summary>
	/// Here the game number is a string, while SC_SUBS_GAME_START sends it as an int.
	/// </summary>
	public string gameUniqueId; // 게임 고유번호
	public betSure[] chairBetSure;//인원별 몇명 베팅했나정보.
	public int waitTime;//남은 플레이가 playing 남은 시간
	public int logicSeq;//서버참조용, 클라이언트에서는 사용금지.
}

}
