/*
 * Drives a card-table screen: room entry, dealing animations, bet notices and results, chat
 * bubbles and a scrolling move-history log. Server events reach DispatchMessage, which first
 * checks each event's logicSeq against mLogicSeq through CheckLogicSeqAndRevert; if the sequence
 * has jumped it asks the server to revert the game and drops the event, otherwise it routes the
 * event to a handler such as ProcessSendBet, ProcessNoticeBet or ProcessAddChips. The handlers
 * share mGamePlayerList (indexed by chair id), the seat views in mGame4PlayerArray, the open-seat
 * table mSetOpenSet (one row per maximum player count) and several Coroutine fields that
 * OnRoomEntered stops before rebuilding the table. The coroutine methods return hand-built
 * iterator objects that carry their arguments and this owner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DominoProto;
using ClientProto;
using Game5;

public partial class UIGame5Root : UnityEngine.MonoBehaviour
{
  /// <summary>
  /// Finds the lowest chair number no room member holds. index2 counts only the slots that are open
  /// in mSetOpenSet for mMaxPlayer, so chairs are compact numbers among open slots. Example: if the
  /// open slots are 0, 2 and 4 and members sit in chairs 0 and 1, chairs 0 and 1 are taken and 2 is
  /// returned. If there is no room body, or every open chair is taken, the result is 0.
  /// </summary>
  private int FindEmptyChair()
  {
    int num = 0;
    SC_CMD_ROOM_ENTER_body scRoomEnterBody = LobbyManager.GetInstance().GetRoomEnterBody();
    if (scRoomEnterBody != null)
    {
      int length = scRoomEnterBody.memberlist.Length;
      int index2 = 0;
      for (int index1 = 0; index1 < 9; ++index1)
      {
        if (mSetOpenSet[this.mMaxPlayer, index1] == 1)
        {
          bool flag = false;
          for (int index3 = 0; index3 < length; ++index3)
          {
            RoomMember memberlist = scRoomEnterBody.memberlist[index3];
            if (index2 == memberlist.chair)
            {
              flag = true;
              break;
            }
          }
          if (!flag)
          {
            num = index2;
            break;
          }
          ++index2;
        }
      }
    }
    return num;
  }

  /// <summary>
  /// Only active seats whose player id matches the sender show the message; content type 3 is
  /// passed to ShowTalkEmoji as true, and other types as false.
  /// </summary>
  public void ShowChatMessage(SC_CMD_CHAT chatMessage)
  {
    for (int index = 0; index < this.mGamePlayerList.Count; ++index)
    {
      if (this.mGamePlayerList[index].gameObject.activeSelf && this.mGamePlayerList[index].GetPlayerId() == chatMessage.body.playerId)
        this.mGamePlayerList[index].ShowTalkEmoji(chatMessage.body.content.type == 3, chatMessage.body.content.tent, this.mEmojAllSpriteLists);
    }
    // A root whose object name ends in "h" (ignoring case) also forwards the message to
    // mAnotherGame5Root, so the linked table view shows it too.
    if (!this.gameObject.name.ToLower().EndsWith("h") || this.mAnotherGame5Root == null)
      return;
    this.mAnotherGame5Root.ShowChatMessage(chatMessage);
  }

  private static void DoNothing2()
  {
  }

  /// <summary>
  /// Builds the end-of-hand result display: clears the table, refreshes each player's chips,
  /// updates the local coin total, then plays CompCardsRoutine.
  /// </summary>
  private void ProcessCompCardsRes(SC_SUBS_COMP_CARDS_RES result)
  {
    Debug.LogError((object) ("====ProcessCompCardsRes==" + (object) result?.GameResult?.Length));
    // This flag is set before the null check, so it is on even when the result is rejected.
    this.mIsStartPlayResult = true;
    if (result == null)
    {
      Debug.LogError((object) "1.后台数据错误！！！");
      return;
    }
    PageManager.ClosePopupByKey(PageManager.CheckCardPageAssetPath());
    this.mIsGameStart = false;
    this.ResetPlayerHands();
    this.ResetAllPlayers();
    this.SetShuffleVisible(false);
    for (int index = 0; index < this.mGamePlayerList.Count; ++index)
    {
      this.mGamePlayerList[index].InitStartUpChip();
      this.mGamePlayerList[index].RefreshPlayerVisuals();
    }
    if (this.mUserBar != null)
      this.mUserBar.HidePanel();
    if (this.mTurnBar != null)
      this.mTurnBar.HidePanel();
    int num1 = LobbyManager.GetInstance().FindMySeatChair();
    PotCmpRes[] gameResult = result.GameResult;
    // A null GameResult is only logged; the rest of the method still runs with the null array.
    if (gameResult == null)
      Debug.LogError((object) "2.后台数据错误！！！");
    if (result.AllPlayerCmpRes != null)
    {
      for (int index = 0; index < result.AllPlayerCmpRes.Length; ++index)
      {
        // Only the entry whose CharId equals the local player's chair updates the stored coin
        // amount.
        if (result.AllPlayerCmpRes[index].CharId == num1)
          LoginManager.GetInstance().SetCoinAmount(result.AllPlayerCmpRes[index].allPacketJetton);
      }
    }
    // Without the table PK object no result animation plays; the resets above have already
    // happened.
    if (this.mTablePKGo == null)
      return;
    this.StopRunningEffects();
    // pkCoroutine holds the handle so StopRunningEffects or a later reset can end the result
    // animation.
    this.pkCoroutine = this.StartCoroutine(this.CompCardsRoutine(result));
  }

  /// <summary>
  /// Shows each seat view whose slot is open in mSetOpenSet for the current mMaxPlayer and hides it
  /// when the entry is 0.
  /// </summary>
  private void UpdatePlayerSeats()
  {
    for (int index = 0; index < this.mGame4PlayerArray.Length; ++index)
    {
      if (mSetOpenSet[this.mMaxPlayer, index] == 0)
        this.mGame4PlayerArray[index].gameObject.SetActive(false);
      else
        this.mGame4PlayerArray[index].gameObject.SetActive(true);
    }
  }

  private void OnPreSelectionReceived(SC_SUBS_PRE_SELECTION preSelection)
  {
    Debug.Log((object) "==== ProcessPreSelection ====");
    if (this.mUserBar == null)
      return;
    this.mUserBar.ShowPreSelection(preSelection);
  }

  /// <summary>
  /// Rebuilds the whole table from the room-enter snapshot held by LobbyManager, on a first entry,
  /// a seat change or a reconnect. It stops running animations and coroutines first, so nothing
  /// from the previous state keeps drawing over the new one.
  /// </summary>
  private void OnRoomEntered()
  {
    SC_CMD_ROOM_ENTER_body scRoomEnterBody = LobbyManager.GetInstance().GetRoomEnterBody();
    if (scRoomEnterBody == null)
      return;
    // A pending static win-history line is added to the log once, then cleared so it is not added
    // again.
    if (!string.IsNullOrEmpty(UIGame5Root.PlayerWinHisStr))
    {
      this.AddMoveHistory(UIGame5Root.PlayerWinHisStr);
      UIGame5Root.PlayerWinHisStr = (string) null;
    }
    // After a sit-down, the seat views are rotated so the view order starts at mCurSitNum and
    // wraps at capacity. Example: with capacity 6 and mCurSitNum 4, views 0 to 5 get seats 4, 5,
    // 0, 1, 2, 3. When mCurSitNum is -1 neither loop runs.
    if (this.mIsSitDown)
    {
      this.mIsSitDown = false;
      int index1 = this.mCurSitNum;
      for (int index2 = 0; index2 < this.mGame4PlayerArray.Length && this.mCurSitNum != -1; ++index2)
      {
        this.mGame4PlayerArray[index2].PlaceAtSeat(index1, -1);
        ++index1;
        index1 = index1 > this.mMaxTableCapatily - 1 ? 0 : index1;
      }
      for (int index = 0; index < this.mMaxTableCapatily && this.mCurSitNum != -1; ++index)
        this.mGame4PlayerArray[index].AnimatePlayerSeatMove();
    }
    else
    {
      for (int index = 0; index < this.mMaxTableCapatily && this.mCurSitNum != -1; ++index)
        this.mGame4PlayerArray[index].KillMoveTweens();
      // Outside a sit-down, running move tweens are killed and the seat layout is rebuilt from the
      // room's maxmember.
      this.mMaxPlayer = scRoomEnterBody.roomInfo.maxmember;
      this.SetTableCount(scRoomEnterBody.roomInfo.maxmember);
      this.RefreshPlayerSeats();
    }
    if (this.mTurnBar != null)
      this.mTurnBar.ResetPanel();
    if (this.mUserBar != null)
      this.mUserBar.ResetPanel();
    this.StopRunningEffects();
    if (this.mCheckCardCor != null)
    {
      this.StopCoroutine(this.mCheckCardCor);
      this.mCheckCardCor = (Coroutine) null;
    }
    if (this.chipsCoroutine != null)
    {
      this.StopCoroutine(this.chipsCoroutine);
      this.chipsCoroutine = (Coroutine) null;
    }
    if (this.mTablePKGo != null)
      this.ResetPkPosition(0);
    if (this.mChipTextChangeCor != null)
    {
      this.StopCoroutine(this.mChipTextChangeCor);
      this.mChipTextChangeCor = (Coroutine) null;
      this.ResetPkPosition(0);
    }
    // Each visible all-in chip stack goes back to the first chip sprite, its extra chip children
    // are hidden, and its label is set to "0".
    if (this.mGame5AllinChipsRoot != null)
    {
      for (int index = 0; index < this.mGame5AllinChipsRoot.Length; ++index)
      {
        if (this.mGame5AllinChipsRoot[index] != null && this.mGame5AllinChipsRoot[index].activeSelf)
        {
          this.mGame5AllinChipsRoot[index].transform.Find("Chips").GetComponent<UnityEngine.UI.Image>().sprite = this.mChipsImage[0];
          this.mGame5AllinChipsRoot[index].transform.Find("Chips (1)").gameObject.SetActive(false);
          this.mGame5AllinChipsRoot[index].transform.Find("Chips (2)").gameObject.SetActive(false);
          this.mGame5AllinChipsRoot[index].transform.Find("Chips (3)").gameObject.SetActive(false);
          this.mGame5AllinChipsRoot[index].transform.Find("Chips (4)").gameObject.SetActive(false);
          this.mGame5AllinChipsRoot[index].transform.Find("Chips (5)").gameObject.SetActive(false);
          this.mGame5AllinChipsRoot[index].transform.Find("Chips (6)").gameObject.SetActive(false);
          this.mGame5AllinChipsRoot[index].transform.Find("Chips (7)").gameObject.SetActive(false);
          this.mGame5AllinChipsRoot[index].SetActive(false);
        }
        if (this.mGame5AllinChipsText[index] != null)
          this.mGame5AllinChipsText[index].text = "0";
      }
    }
    PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
    PageManager.ClosePopupByKey(PageManager.Game5TopTipsPagePrefab);
    PageManager.ClosePopupByKey(PageManager.Game5ConfirmPagePrefab);
    if (scRoomEnterBody.isReconnect)
    {
      GameObject gameObject = PageManager.OpenPage(PageManager.TipsPagePath(), false);
      if (gameObject != null)
      {
        UITipsPage component = gameObject.GetComponent<UITipsPage>();
        if (component != null)
          component.ShowTips(LocManager.GetInstance().GetText(LocKeys2.KEY_GAME5_REVERT_OVER), 1f);
      }
    }
    FixRoomInfo roomInfo = scRoomEnterBody.roomInfo;
    if (roomInfo == null)
      Debug.LogError((object) "RoomInfo is null !!");
    string fixRoomPrivate = roomInfo.fixRoomPrivate;
    if (fixRoomPrivate == null)
      Debug.LogError((object) "fixRoomPrivate is null !!");
    // fixRoomPrivate is a JSON string that is parsed into the room's betting settings. The result
    // is cached and supplies maxGold, the small blind and the jackpot prices.
    DominoProto.FixRoomTexasInfo fixRoomTexasInfo = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(fixRoomPrivate);
    this.mFixRoomTexasInfoCache = fixRoomTexasInfo;
    this.mMaxGold = fixRoomTexasInfo.maxGold;
    if (fixRoomTexasInfo == null)
      Debug.LogError((object) "fixRoomTexasInfo is null !!");
    // The room id is padded to three digits for display: 7 becomes "007", 42 becomes "042" and 123
    // stays "123". int.Parse throws if roomId is not numeric.
    int num1 = int.Parse(roomInfo.roomId);
    string roomNumber = string.Empty;
    if (num1 < 10)
      roomNumber = "00" + num1.ToString();
    else if (num1 >= 10 && num1 < 100)
      roomNumber = "0" + num1.ToString();
    else
      roomNumber = num1.ToString();
    this.mTypeText.text = this.GetRoomTypeText((RoomType) roomInfo.roomtype) + " " + roomNumber;
    this.mChipsText.text = CoinFormatter.MoneyMinus(fixRoomTexasInfo.smallStake);
    this.mSmallBlind = fixRoomTexasInfo.smallStake;
    this.mMaxPlayer = roomInfo.maxmember;
    this.mGameID = scRoomEnterBody.gameid;
    this.mRoomID = scRoomEnterBody.roomid;
    if (this.mGame4BuyJackpot != null)
      this.mGame4BuyJackpot.SetJackpotPrices(fixRoomTexasInfo.buyjackpot1, fixRoomTexasInfo.buyjackpot2, fixRoomTexasInfo.buyjackpot3);
    // The shuffle visual is shown only if the server reports that the start countdown is already
    // running.
    if (scRoomEnterBody.isCountDownStart)
      this.SetShuffleVisible(true);
    else
      this.SetShuffleVisible(false);
    for (int index2 = 0; index2 < this.mGame4PlayerArray.Length; ++index2)
    {
      if (mSetOpenSet[this.mMaxPlayer, index2] == 1)
        this.mGame4PlayerArray[index2].SetPlayerMode(PlayerRole.enPlayerMode_Default, false);
    }
    // The sequence counter restarts from the snapshot, so later events are checked against it in
    // CheckLogicSeqAndRevert.
    this.mLogicSeq = fixRoomTexasInfo.gameStatus.logicSeq;
    this.LayoutPlayers(scRoomEnterBody);
    Debug.LogError((object) ("isContDownStart:" + (object) scRoomEnterBody.isCountDownStart));
    this.RefreshGameStatus(fixRoomTexasInfo.gameStatus, scRoomEnterBody.isCountDownStart);
    this.RefreshChatAndJackpotButtons();
  }

  public int MaxTableCapacity
  {
    get
    {
      return this.mMaxTableCapatily;
    }
  }

  public void SetChatPageIsChat(bool isChat)
  {
    this.mChatPageIsChat = isChat;
  }

  /// <summary>
  /// Appends a line to the move history, which becomes a ring buffer once full. Slot 0 always holds
  /// the ChatStatus.UnDone text, which marks the log as having unread entries. Once the list holds
  /// 191 or more items, new text overwrites the slot at curHistoryStrHeadIndex and the index
  /// advances, wrapping back to 1 after MAX_HISTOYR_STR_COUNT. The slot at MAX_HISTOYR_STR_COUNT
  /// stores the current head index as a string; it is appended the first time and overwritten after
  /// that.
  /// </summary>
  private void AddMoveHistory(string text)
  {
    if (this.moveHistory.Count >= 191)
    {
      this.moveHistory[this.curHistoryStrHeadIndex] = text;
      int num = this.curHistoryStrHeadIndex + 1;
      this.curHistoryStrHeadIndex = num > MAX_HISTOYR_STR_COUNT ? 1 : num;
      if (this.moveHistory.Count == MAX_HISTOYR_STR_COUNT)
        this.moveHistory.Add(this.curHistoryStrHeadIndex.ToString());
      else
        this.moveHistory[MAX_HISTOYR_STR_COUNT] = this.curHistoryStrHeadIndex.ToString();
      this.moveHistory[0] = UIGame5ChatPage.ChatStatus.UnDone.ToString();
    }
    else
    {
      this.moveHistory.Add(text);
      this.moveHistory[0] = UIGame5ChatPage.ChatStatus.UnDone.ToString();
    }
  }

  private void AddSitDownHistory(string playerName)
  {
    string text = LocManager.GetInstance().GetText(LocKeys2.KEY_GAME5_MOVEHISTORY_SITDOWN);
    // The localized sit-down template has its name placeholder replaced by the player's name.
    string halfStack = text.Replace(MOVEHIS_KEY_NAME, playerName);
    this.AddMoveHistory(halfStack);
  }

  /// <summary>
  /// Later checks override earlier ones, so all-in text wins over call text, and call text wins
  /// over check text. Example: bShowCheck true with callValue 50 and iAllInVal 0 gives the call
  /// text formatted with 50. If nothing applies, the result is empty.
  /// </summary>
  private string BuildBetNoticeText(SC_SUBS_NOTICE_BET notice)
  {
    bool bShowCheck = notice.bShowCheck;
    long callValue = notice.callValue;
    long iAllInVal = notice.iAllInVal;
    string str = string.Empty;
    if (bShowCheck)
      str = LocManager.GetInstance().GetText(LocKeys2.KEY_GAME5_TIPS_NOTE_2);
    if (callValue > 0L)
      str = string.Format(LocManager.GetInstance().GetText(LocKeys2.KEY_GAME5_TIPS_NOTE_1), (object) callValue);
    if (iAllInVal > 0L)
      str = string.Format(LocManager.GetInstance().GetText(LocKeys2.KEY_GAME5_TIPS_NOTE_0), (object) iAllInVal);
    return str;
  }

  /// <summary>
  /// Sets the card display for every other chair that is still playing and whose betType is not 1.
  /// Game status 2 or 3 sets card state 3, status 4 or 9 sets card state 4, and any other status
  /// changes nothing. charId is used directly as the index into mGamePlayerList.
  /// </summary>
  private void RefreshPlayingStatus(SC_SUBS_GAME_STATUS status)
  {
    int num1 = LobbyManager.GetInstance().FindMySeatChair();
    for (int index = 0; index < status.chairStatusList.Length; ++index)
    {
      if (status.chairStatusList[index].charId != num1 && status.chairStatusList[index].isPlaying && status.chairStatusList[index].betType != 1)
      {
        if (status.gamePlayingStatus == 2)
          this.mGamePlayerList[status.chairStatusList[index].charId].GetSendCardAnimation().SetCardState(3, true);
        else if (status.gamePlayingStatus == 3)
          this.mGamePlayerList[status.chairStatusList[index].charId].GetSendCardAnimation().SetCardState(3, true);
        else if (status.gamePlayingStatus == 4)
          this.mGamePlayerList[status.chairStatusList[index].charId].GetSendCardAnimation().SetCardState(4, true);
        else if (status.gamePlayingStatus == 9)
          this.mGamePlayerList[status.chairStatusList[index].charId].GetSendCardAnimation().SetCardState(4, true);
      }
    }
  }

  /// <summary>
  /// The iterator object carries the result and the owner; the result animation sequence lives in
  /// CompCardsIterator.
  /// </summary>
  private IEnumerator CompCardsRoutine(SC_SUBS_COMP_CARDS_RES result)
  {
    return (IEnumerator) new UIGame5Root.CompCardsIterator()
    {
      result = result,
      owner = this
    };
  }

  /// <summary>
  /// Applies one player's bet action: history, sounds, chip labels and the local player's panels.
  /// </summary>
  private void ProcessSendBet(SC_SUBS_SEND_BET sendBet, bool addHistory = true)
  {
    this.StopRunningEffects();
    PageManager.ClosePopupByKey(PageManager.Game5ConfirmPagePrefab);
    long betCount = sendBet.betCount;
    int betType = sendBet.betType;
    int iCharId = sendBet.iCharId;
    long totalJetton = sendBet.totalJetton;
    int num1 = LobbyManager.GetInstance().FindMySeatChair();
    // A remaining stack of zero or less is logged as type 3, the all-in entry in AddBetHistory,
    // whatever betType the server sent.
    if (addHistory)
      this.AddMoveHistory(this.mGamePlayerList[iCharId].GetPlayerName(), sendBet.totalJetton <= 0L ? 3 : sendBet.betType, sendBet.betCount);
    this.mGamePlayerList[iCharId].ResetPokerChoice();
    // Only for the local player: the turn panel is hidden, coins are updated, and after a fold the
    // add-chips button appears if the room's maxGold is above the remaining stack.
    if (num1 == iCharId)
    {
      if (this.mTurnBar != null)
        this.mTurnBar.HidePanel();
      LoginManager.GetInstance().SetCoinAmount(sendBet.allPacketJetton);
      if (betType == 1)
      {
        FixRoomInfo roomInfo = LobbyManager.GetInstance().GetRoomEnterBody().roomInfo;
        if (JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(roomInfo.fixRoomPrivate).maxGold > sendBet.totalJetton)
          this.mAddChipsButton.gameObject.SetActive(true);
      }
    }
    switch (betType)
    {
      case 1:
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_FOLD));
        this.mGamePlayerList[iCharId].ConfirmFold();
        // A fold by another player plays that seat's send-card animation; the local player's fold
        // plays the end-card animation.
        if (iCharId != num1)
        {
          this.mGamePlayerList[iCharId].PlaySendCardAnim();
          break;
        }
        this.mGamePlayerList[iCharId].PlayEndCardAnim();
        break;
    }
    switch (betType)
    {
      case 2:
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_CHECK));
        break;
      case 4:
      case 8:
      case 5:
      case 7:
      case 6:
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_ADD_CHIPS));
        break;
    }
    // A stack of zero also plays the all-in sound, on top of any sound chosen above.
    if (totalJetton == 0L)
      SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_ALL_IN));
    this.mGamePlayerList[iCharId].ShowTurnChipValue(totalJetton, true);
    this.mGamePlayerList[iCharId].AddTurnBet((BetActionType) betType, betCount, false);
    // The user bar is refreshed only when the action is not type 7 and the local player is seated,
    // still playing and has a bet state other than 1.
    if (sendBet.betType != 7 && num1 >= 0 && (this.mGamePlayerList[num1].GetIsPlaying() && this.mGamePlayerList[num1].GetBetState() != 1))
      this.UpdateUserBarState();
    // Only a type 8 action by a player who is still playing triggers OnRaise on the user bar.
    if (!this.mGamePlayerList[iCharId].GetIsPlaying() || betType != 8)
      return;
    this.mUserBar.OnRaise();
  }

  /// <summary>
  /// Works in two passes. The first pass checks the sequence number of events that carry one; id 2
  /// is checked but has no handler below, and id 16 is handled without a check. If the check
  /// requests a revert, the event is dropped.
  /// </summary>
  private void DispatchMessage(int messageId, object message)
  {
    DominoEvent evt = (DominoEvent) message;
    bool flag = false;
    switch (evt.Id)
    {
      case 1:
        flag = this.CheckLogicSeqAndRevert(evt.sendHandCard.logicSeq);
        break;
      case 2:
        flag = this.CheckLogicSeqAndRevert(evt.sendPublicCards.logicSeq);
        break;
      case 3:
        flag = this.CheckLogicSeqAndRevert(evt.noticeBet.logicSeq);
        break;
      case 4:
        flag = this.CheckLogicSeqAndRevert(evt.sendBet.logicSeq);
        break;
      case 5:
        flag = this.CheckLogicSeqAndRevert(evt.compCardsRes.logicSeq);
        break;
      case 7:
        flag = this.CheckLogicSeqAndRevert(evt.gameStart.logicSeq);
        break;
      case 12:
        flag = this.CheckLogicSeqAndRevert(evt.potList.logicSeq);
        break;
      case 14:
        flag = this.CheckLogicSeqAndRevert(evt.addChips.logicSeq);
        break;
    }
    if (flag)
      return;
    switch (evt.Id)
    {
      case 1:
        this.HandleDealHandCards(evt.sendHandCard);
        break;
      case 3:
        this.ProcessNoticeBet(evt.noticeBet);
        break;
      case 4:
        this.ProcessSendBet(evt.sendBet, true);
        break;
      case 5:
        this.OnCompCardsResult(evt.compCardsRes);
        break;
      case 7:
        this.OnGameStart(evt.gameStart);
        break;
      case 12:
        this.OnUpdatePotList(evt.potList);
        break;
      case 14:
        this.ProcessAddChips(evt.addChips);
        break;
      case 16:
        this.OnShowLastCard(evt.lastCard);
        break;
    }
  }

  /// <summary>
  /// Only writes a fixed message to the Unity console.
  /// </summary>
  private static void NotifyPositionAnimationDone()
  {
    MonoBehaviour.print((object) "-----------D切换位置动画播放完毕-----------");
  }

  /// <summary>
  /// Counts how many times the Spine dealer animation has finished; grilAniDoMost is set to the
  /// number of cards dealt in StartSendCardAnimation. After the last one, if any of the three
  /// animation flags is set, the animation is reset and a random idle is scheduled from the current
  /// time. Until then, each finished loop during dealing plays the deal sound again, one sound per
  /// card.
  /// </summary>
  private void OnGrilAnimationComplete(Spine.TrackEntry trackEntry)
  {
    ++this.grilAniDoTimes;
    if (this.grilAniDoTimes >= this.grilAniDoMost)
    {
      if (this.mNowIsFaPaiAni || this.mNowIsRandomDoAni || this.mNowIsTableAni)
      {
        this.ResetGrilAnimation();
        this.mIsGrilRandomDo = true;
        this.mCurRandomDoStartTime = Time.realtimeSinceStartup;
      }
    }
    else if (this.mNowIsFaPaiAni)
      SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_SEND_CARD));
  }

  /// <summary>
  /// A chair counts as occupied only if some player view has that chair id and a non-empty player
  /// id. A negative chair id or a missing list gives false.
  /// </summary>
  public bool IsSeatOccupied(int chairId)
  {
    if (chairId < 0)
      return false;
    if (this.mGamePlayerList == null)
      return false;
    for (int index = 0; index < this.mGamePlayerList.Count; ++index)
    {
      if (this.mGamePlayerList[index].GetChairId() == chairId && !string.IsNullOrEmpty(this.mGamePlayerList[index].GetPlayerId()))
        return true;
    }
    return false;
  }

  /// <summary>
  /// Plays the dealing animation, skipping the cards that elapsedMs says are already dealt. At 250
  /// ms per card, num1 is the number of card slots that have passed.
  /// </summary>
  private void StartSendCardAnimation(int[] sequence, int elapsedMs, bool isFullDeal)
  {
    int num1 = elapsedMs / 250;
    List<UIGame5SendCardAnimation> storageCard = new List<UIGame5SendCardAnimation>();
    int num2 = 0;
    // The order starts at the first active seat after the dealer and wraps round, so the dealer's
    // seat is last. If no active dealer is found, num2 stays 0.
    for (int index1 = 0; index1 < this.mGamePlayerList.Count; ++index1)
    {
      if (this.mGamePlayerList[index1].IsActivePlaying() && this.IsDealerChair2(index1))
      {
        num2 = index1;
        break;
      }
    }
    if (num2 + 1 < this.mGamePlayerList.Count)
    {
      for (int index2 = num2 + 1; index2 < this.mGamePlayerList.Count; ++index2)
      {
        if (this.mGamePlayerList[index2].IsActivePlaying())
          storageCard.Add(this.mGamePlayerList[index2].GetSendCardAnimation());
      }
    }
    for (int index2 = 0; index2 < num2 + 1; ++index2)
    {
      if (this.mGamePlayerList[index2].IsActivePlaying())
        storageCard.Add(this.mGamePlayerList[index2].GetSendCardAnimation());
    }
    // There are count × 3 card slots for a full deal and count slots otherwise. num1 is clamped to
    // that total, and index3 is the total minus num1.
    if (num1 >= storageCard.Count * (isFullDeal ? 3 : 1))
      num1 = storageCard.Count * (isFullDeal ? 3 : 1);
    int index3 = storageCard.Count * (isFullDeal ? 3 : 1) - num1;
    int num4 = 0;
    // In round r, the card at position p plays only when r × count + p ≥ index3 and its player has
    // not folded and is playing. Its second argument is r × count + the number already played in
    // that round − index3. Example: 4 players, full deal and elapsedMs 3000 give num1 12 and
    // index3 0, so all 12 cards play with arguments 0 to 11. num4 counts the cards played.
    if (isFullDeal)
    {
      int index2 = 0;
      int index4 = 0;
      while (index2 < storageCard.Count)
      {
        if (index2 >= index3 && storageCard[index2] != null && (!storageCard[index2].transform.parent.parent.GetComponent<UIGame5Player>().GetFoldState() && storageCard[index2].transform.parent.parent.GetComponent<UIGame5Player>().GetIsPlaying()))
        {
          storageCard[index2].Play(0, index4 - index3);
          ++index4;
          ++num4;
        }
        ++index2;
      }
      int index5 = 0;
      int index6 = 0;
      for (; index5 < storageCard.Count; ++index5)
      {
        if (index5 + storageCard.Count >= index3 && storageCard[index5] != null && (!storageCard[index5].transform.parent.parent.GetComponent<UIGame5Player>().GetFoldState() && storageCard[index5].transform.parent.parent.GetComponent<UIGame5Player>().GetIsPlaying()))
        {
          storageCard[index5].Play(1, storageCard.Count + index6 - index3);
          ++index6;
          ++num4;
        }
      }
      int index7 = 0;
      int index8 = 0;
      for (; index7 < storageCard.Count; ++index7)
      {
        if (index7 + storageCard.Count * 2 >= index3 && storageCard[index7] != null && (!storageCard[index7].transform.parent.parent.GetComponent<UIGame5Player>().GetFoldState() && storageCard[index7].transform.parent.parent.GetComponent<UIGame5Player>().GetIsPlaying()))
        {
          storageCard[index7].Play(2, storageCard.Count * 2 + index8 - index3);
          ++index8;
          ++num4;
        }
      }
    }
    else
    {
      int index2 = 0;
      int index4 = 0;
      for (; index2 < storageCard.Count; ++index2)
      {
        if (index2 + storageCard.Count >= index3 && storageCard[index2] != null && (!storageCard[index2].transform.parent.parent.GetComponent<UIGame5Player>().GetFoldState() && storageCard[index2].transform.parent.parent.GetComponent<UIGame5Player>().GetIsPlaying()))
        {
          storageCard[index2].SetCardState(3, true);
          storageCard[index2].Play(3, storageCard.Count / 4 + index4 - index3);
          ++index4;
          ++num4;
        }
      }
    }
    // Only a partial deal starts the total counter from mCountTableTime; a full deal starts it at
    // zero.
    if (!isFullDeal)
    {
      this.mCountAllTime = this.mCountTableTime;
      this.mCountSubTime = 0.0f;
    }
    else
    {
      this.mCountAllTime = 0.0f;
      this.mCountSubTime = 0.0f;
    }
    Debug.LogError((object) "=============doGirMove===========");
    this.ResetGrilAnimation();
    this.grilAniDoMost = num4;
    this.grilAniDoTimes = 0;
    Spine.AnimationState animationState = this.mGrilAni.AnimationState;
    // The dealer animation loops at 3.2× speed. OnGrilAnimationComplete stops it after num4
    // completions.
    animationState.TimeScale = 3.2f;
    animationState.SetAnimation(0, this.mGrilFaPaiAniName, true);
    this.mNowIsFaPaiAni = true;
    SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_SEND_CARD));
    // For a partial deal, the check-card window ends at num1/4 + 0.5 + mCountTableTime seconds
    // from now. For a full deal it is set to -1.
    this.mCheckCardEndTime = (float) num1 / 4f + 0.5f + this.mCountTableTime + Time.realtimeSinceStartup;
    if (isFullDeal)
      this.mCheckCardEndTime = -1f;
    // The chip sequence coroutine starts only when there are at least two entries, delayed by the
    // same num1/4 + 0.5 seconds.
    if (sequence == null || sequence.Length <= 1)
      return;
    this.mCheckCardCor = this.StartCoroutine(this.RunChipSequence(sequence, (float) num1 / 4f + 0.5f));
  }

  /// <summary>
  /// Once the local player holds a chair (id 0 or more), the take-coin popup is closed.
  /// </summary>
  private void UpdateBanOnSeat()
  {
    int num = LobbyManager.GetInstance().FindMySeatChair();
    if (num < 0)
      return;
    PageManager.ClosePopupByKey(PageManager.TakeCoinPageAltPath());
  }

  private static void NotifyPositionAnimationDoneStatic()
  {
    MonoBehaviour.print((object) "-----------D切换位置动画播放完毕-----------");
  }

  private static void DoNothingStatic()
  {
  }

  /// <summary>
  /// Accepts a sequence number equal to the current one or up to two ahead, and stores it. Example:
  /// with mLogicSeq 10, values 10, 11 and 12 are accepted, but 9 or 13 cause a revert. On a revert,
  /// mLogicSeq becomes -1, the heartbeat deadline moves two seconds ahead, a revert request is
  /// sent, and true tells DispatchMessage to drop the event. While the value is -1, only -1, 0 or 1
  /// are accepted until a new snapshot resets it.
  /// </summary>
  private bool CheckLogicSeqAndRevert(int logicSeq)
  {
    Debug.LogError((object) ("ISEQ:" + (object) logicSeq + ":" + (object) this.mLogicSeq));
    if (this.mLogicSeq != logicSeq && this.mLogicSeq != logicSeq - 1 && this.mLogicSeq != logicSeq - 2)
    {
      Debug.LogError((object) ("ProcessNeedRevertGame:" + (object) logicSeq + ":" + (object) this.mLogicSeq));
      this.mLogicSeq = -1;
      SocketManager.SetHeartBeatTime(Time.realtimeSinceStartup + 2f);
      SocketManager.SendRevertGame();
      return true;
    }
    this.mLogicSeq = logicSeq;
    return false;
  }

  /// <summary>
  /// Records the chip top-up and shows the player's new stack.
  /// </summary>
  private void ProcessAddChips(DominoProto.SC_SUBS_ADD_CHIPS addChips)
  {
    int iCharId = addChips.iCharId;
    int num1 = LobbyManager.GetInstance().FindMySeatChair();
    this.AddChipsHistory(this.mGamePlayerList[iCharId].GetPlayerName(), addChips.addToJetton);
    this.SetShuffleVisible(false);
    this.mGamePlayerList[iCharId].ResetPokerChoice();
    if (num1 == iCharId)
    {
      FixRoomInfo roomInfo = LobbyManager.GetInstance().GetRoomEnterBody().roomInfo;
      // When the new stack reaches the room's maxGold, the local player's add-chips button is
      // hidden and the take-coin popup is closed, since no more can be added.
      if (JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(roomInfo.fixRoomPrivate).maxGold <= addChips.addToJetton)
      {
        this.mAddChipsButton.gameObject.SetActive(false);
        PageManager.ClosePopupByKey(PageManager.TakeCoinPageAltPath());
      }
      LoginManager.GetInstance().SetCoinAmount(addChips.allPacketJetton);
    }
    this.mGamePlayerList[iCharId].ShowTurnChipValue(addChips.addToJetton, false);
  }

  private IEnumerator WaitRoutine()
  {
    return (IEnumerator) new UIGame5Root.WaitIterator()
    {
      owner = this
    };
  }

  /// <summary>
  /// Maps betType to a history template: 1 fold, 2 check, 3 all-in, 4 call, 8 raise, 5 bet, 7
  /// blind. Any other type, including 6, is logged and adds no entry. The name and money
  /// placeholders are then replaced in the localized text.
  /// </summary>
  private void AddBetHistory(string playerName, int betType, long money)
  {
    LocKeys2 key;
    if (betType == 1)
      key = LocKeys2.KEY_GAME5_MOVEHISTORY_FORD;
    else if (betType == 2)
      key = LocKeys2.KEY_GAME5_MOVEHISTORY_CHECK;
    else if (betType == 3)
      key = LocKeys2.KEY_GAME5_MOVEHISTORY_ALLIN;
    else if (betType == 4)
      key = LocKeys2.KEY_GAME5_MOVEHISTORY_CALL;
    else if (betType == 8)
      key = LocKeys2.KEY_GAME5_MOVEHISTORY_RAISE;
    else if (betType == 5)
      key = LocKeys2.KEY_GAME5_MOVEHISTORY_BET;
    else if (betType == 7)
      key = LocKeys2.KEY_GAME5_MOVEHISTORY_BLIND;
    else
    {
      Debug.LogError((object) ("Wrong!!! no BetType:" + (object) betType));
      return;
    }
    string halfStack = LocManager.GetInstance().GetText(key).Replace(MOVEHIS_KEY_NAME, playerName).Replace(MOVEHIS_KEY_MONEY, money.ToString());
    this.AddMoveHistory(halfStack);
  }

  /// <summary>
  /// Starts a player's turn: it stops effects, refreshes every player's action label and moves the
  /// check-card deadline into the past so any open check window ends.
  /// </summary>
  private void ProcessNoticeBet(SC_SUBS_NOTICE_BET notice)
  {
    this.StopRunningEffects();
    for (int index = 0; index < this.mGamePlayerList.Count; ++index)
      this.mGamePlayerList[index].ShowPlayerAction();
    this.mGame4PlayerArray[0].ShowPlayerTurn();
    int iCharId = notice.iCharId;
    int remaindSec = notice.remaindSec;
    int num1 = LobbyManager.GetInstance().FindMySeatChair();
    Debug.LogError((object) ("MyChairId:" + (object) num1 + ":" + (object) notice.iCharId));
    this.mCheckCardEndTime = Time.realtimeSinceStartup - 1f;
    // On the local player's own turn, a tip with the check, call or all-in text stays for two
    // seconds.
    if (num1 == iCharId)
    {
      GameObject gameObject = PageManager.OpenPage(PageManager.TipsPagePath(), false);
      if (gameObject != null)
      {
        UITipsPage component = gameObject.GetComponent<UITipsPage>();
        if (component != null)
          component.ShowTips(this.BuildCheckTipText(notice), 2f);
      }
      Debug.LogError((object) "UGUITools.S_CHECKCARD");
    }
    // The countdown shows only when the server sends a positive number of seconds remaining.
    if (remaindSec > 0)
      this.mGamePlayerList[iCharId].ShowBetInfo(remaindSec, remaindSec);
    // On the local player's turn, the user bar is swapped for the turn bar, which gets this
    // round's total bet and the current stack. On any other player's turn, the turn bar is hidden.
    if (num1 == iCharId)
    {
      if (this.mUserBar != null)
        this.mUserBar.HidePanel();
      if (this.mTurnBar == null)
        return;
      long betTotalValue = this.mGamePlayerList[iCharId].GetTurnAllChip();
      long jetton = this.mGamePlayerList[iCharId].GetCurrentChipValue();
      SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_TRUN_ON));
      this.mTurnBar.ShowPanel(notice, betTotalValue, jetton);
    }
    else
    {
      if (this.mTurnBar == null)
        return;
      this.mTurnBar.HidePanel();
    }
  }

  /// <summary>
  /// Same choice as BuildBetNoticeText: all-in text overrides call text, which overrides check
  /// text; otherwise the result is empty.
  /// </summary>
  private string BuildCheckTipText(SC_SUBS_NOTICE_BET notice)
  {
    bool bShowCheck = notice.bShowCheck;
    long callValue = notice.callValue;
    long iAllInVal = notice.iAllInVal;
    string str = string.Empty;
    if (bShowCheck)
      str = LocManager.GetInstance().GetText(LocKeys2.KEY_GAME5_TIPS_NOTE_2);
    if (callValue > 0L)
      str = string.Format(LocManager.GetInstance().GetText(LocKeys2.KEY_GAME5_TIPS_NOTE_1), (object) callValue);
    if (iAllInVal > 0L)
      str = string.Format(LocManager.GetInstance().GetText(LocKeys2.KEY_GAME5_TIPS_NOTE_0), (object) iAllInVal);
    return str;
  }

  /// <summary>
  /// The iterator object receives every argument plus the owner; elapsed defaults to 0.1 and
  /// hasDelay to false.
  /// </summary>
  private IEnumerator ChipAnimationRoutine(int stepIndex, bool isLoop, GameObject chipObject, long totalValue, float elapsed = 0.1f, bool hasDelay = false)
  {
    return (IEnumerator) new UIGame5Root.ChipAnimationIterator()
    {
      chipObject = chipObject,
      hasDelay = hasDelay,
      isLoop = isLoop,
      stepIndex = stepIndex,
      elapsed = elapsed,
      totalValue = totalValue,
      owner = this
    };
  }

  /// <summary>
  /// Same behaviour as OnPreSelectionReceived: the pre-selection goes to the user bar only when one
  /// exists.
  /// </summary>
  private void ApplyPreSelection(SC_SUBS_PRE_SELECTION preSelection)
  {
    Debug.Log((object) "==== ProcessPreSelection ====");
    if (this.mUserBar == null)
      return;
    this.mUserBar.ShowPreSelection(preSelection);
  }
}
