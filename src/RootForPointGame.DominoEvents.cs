public partial class RootForPointGame : UnityEngine.MonoBehaviour
{
  /// <summary>
  /// Dispatches a domino event in two passes. The first switch runs CheckLogicSequence on the
  /// logicSeq of the payload matching the id, for ids 1, 2, 3, 4, 5, 7, 12 and 14. The second
  /// switch calls the handler. Ids 9 and 16 are not in the first switch, so flag stays false and
  /// they always reach the second switch.
  /// </summary>
  private void OnDominoEvent(int eventId, object data)
  {
    // The hard cast throws InvalidCastException if data is any other type. A null data gets
    // through the cast and then fails on dominoEvent.Id.
    DominoEvent dominoEvent = (DominoEvent) data;
    bool flag = false;
    switch (dominoEvent.Id)
    {
      case 1:
        flag = this.CheckLogicSequence(dominoEvent.sendHandCard.logicSeq);
        break;
      case 2:
        flag = this.CheckLogicSequence(dominoEvent.sendPublicCards.logicSeq);
        break;
      case 3:
        flag = this.CheckLogicSequence(dominoEvent.noticeBet.logicSeq);
        break;
      case 4:
        flag = this.CheckLogicSequence(dominoEvent.sendBet.logicSeq);
        break;
      case 5:
        flag = this.CheckLogicSequence(dominoEvent.compCardsRes.logicSeq);
        break;
      case 7:
        flag = this.CheckLogicSequence(dominoEvent.gameStart.logicSeq);
        break;
      case 12:
        flag = this.CheckLogicSequence(dominoEvent.potList.logicSeq);
        break;
      case 14:
        flag = this.CheckLogicSequence(dominoEvent.addChips.logicSeq);
        break;
    }
    // A true result from CheckLogicSequence drops the event, and no handler runs for it.
    if (flag)
      return;
    // Ids 2 and 9 are accepted but do nothing here. Id 16 calls ShowLastCard without any sequence
    // check. Unlisted ids are ignored.
    switch (dominoEvent.Id)
    {
      case 1:
        this.OnSendHandCard(dominoEvent.sendHandCard);
        break;
      case 2:
        break;
      case 3:
        this.OnNoticeBet(dominoEvent.noticeBet);
        break;
      case 4:
        this.OnPlayerBet(dominoEvent.sendBet, true);
        break;
      case 5:
        this.ProcessCompCardsResult2(dominoEvent.compCardsRes);
        break;
      case 7:
        this.HandleGameStart(dominoEvent.gameStart);
        break;
      case 9:
        break;
      case 12:
        this.UpdatePotList(dominoEvent.potList);
        break;
      case 14:
        this.HandleAddChips(dominoEvent.addChips);
        break;
      case 16:
        this.ShowLastCard(dominoEvent.lastCard);
        break;
    }
  }

  /// <summary>
  /// Both arguments are ignored; every room-data event just logs a marker and re-applies the
  /// room-enter state.
  /// </summary>
  private void OnUpdateRoomData(int eventId, object data)
  {
    UnityEngine.Debug.Log((object) "==========HandleUpdateRoomDataEvent=========");
    this.ApplyRoomEnter();
  }

  private void OnShowLastCard(DominoProto.SC_SUBS_SHOW_LAST_CARD lastCard)
  {
    // num is 1 only when the local player's seat chair equals the chair in the message. It reaches
    // SetCardState as the bool num != 0.
    int num = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair() != lastCard.iCharId ? 0 : 1;
    this.m_3DController.SetCardState(lastCard.iCharId, lastCard.card, true, true, num != 0);
  }

  public void OnShowPot(DominoProto.PotCmpRes potResult, bool isBig)
  {
    // The comparison result is shown with a 4-second value. The history entry then uses key 75 for
    // the big pot and 74 otherwise.
    this.ShowCompareResult(potResult, 4f, isBig);
    int key = !isBig ? 74 : 75;
    // Only the first entry of CmpPlayerList is recorded, so an empty list makes this index fail.
    this.AppendMoveHistoryEntry(potResult.CmpPlayerList[0].nickName, key, potResult.CmpPlayerList[0].winJetton, potResult.CmpPlayerList[0].feeJetton, potResult.CmpPlayerList[0].cardType, potResult.CmpPlayerList[0].cardList);
  }

  /// <summary>
  /// Despite its name, key holds localized display text. Any RoomType outside the five cases
  /// returns string.Empty.
  /// </summary>
  private string GetRoomTypeText(RoomType roomType)
  {
    string key = string.Empty;
    switch (roomType)
    {
      case RoomType.enRoomType_Smallest:
        key = LMMonoSingleton<LocManager>.GetInstance().GetText(global::LocKeys.KEY_ROOMLIST_TAP_SAMLLEST);
        break;
      case RoomType.enRoomType_Small:
        key = LMMonoSingleton<LocManager>.GetInstance().GetText(global::LocKeys.KEY_ROOMLIST_TAP_SAMLL);
        break;
      case RoomType.enRoomType_Medium:
        key = LMMonoSingleton<LocManager>.GetInstance().GetText(global::LocKeys.KEY_ROOMLIST_TAP_MEDIUM);
        break;
      case RoomType.enRoomType_Large:
        key = LMMonoSingleton<LocManager>.GetInstance().GetText(global::LocKeys.KEY_ROOMLIST_TAP_LARGE);
        break;
      case RoomType.enRoomType_VIP:
        key = LMMonoSingleton<LocManager>.GetInstance().GetText(global::LocKeys.KEY_ROOMLIST_TAP_VIP);
        break;
    }
    return key;
  }

  private void AppendSitDownHistory(string playerName)
  {
    // The localized sit-down template has its MOVEHIS_KEY_NAME placeholder replaced by the player
    // name.
    string content = LMMonoSingleton<LocManager>.GetInstance().GetText(global::LocKeys2.KEY_GAME5_MOVEHISTORY_SITDOWN).Replace(this.MOVEHIS_KEY_NAME, playerName);
    this.AppendMoveHistory(content);
  }

  private void OnJackpotButtonClick()
  {
    // The click sound plays even when no jackpot page is opened. The page is skipped if the cached
    // room info, the created instance or its UIPointJackpotPage component is null.
    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(global::SoundIds2.DOMINO_CLICK));
    if (this.mFixRoomTexasInfoCache == null)
      return;
    UnityEngine.GameObject go = PointGame.UGUIHelper.CreateInstance(LMMonoSingleton<PointGame.UGUIHelper>.GetInstance().GetJackpotPrefab());
    if (go == null)
      return;
    PointGame.UIPointJackpotPage component = go.GetComponent<PointGame.UIPointJackpotPage>();
    if (component == null)
      return;
    component.SetTimesValues(this.mFixRoomTexasInfoCache);
  }

  private void UpdatePlayersSitState()
  {
    // The room-enter body supplies the member list. The scan stops at the first member whose id
    // equals the local account id.
    ClientProto.SC_CMD_ROOM_ENTER_body scCmdRoomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
    ClientProto.RoomMember[] memberlist = scCmdRoomEnterBody.memberlist;
    bool flag = false;
    string id = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().id;
    for (int index = 0; index < memberlist.Length; ++index)
    {
      // If the local login id is found in the room member list, every seat gets ToggleInviteSitdown(false);
      // otherwise every seat gets ToggleInviteSitdown(true).
      if (memberlist[index].id == id)
      {
        flag = true;
        break;
      }
    }
    for (int index = 0; index < this.mGamePlayerList.Count; ++index)
      this.mGamePlayerList[index].ToggleInviteSitdown(!flag);
  }

  private void AppendBetHistory(string playerName, int betType, long money)
  {
    // Maps betType to a history template: 1 FORD, 2 CHECK, 3 ALLIN, 4 CALL, 5 BET, 7 BLIND, 8
    // RAISE.
    global::LocKeys2 key;
    if (betType == 1)
      key = global::LocKeys2.KEY_GAME5_MOVEHISTORY_FORD;
    else if (betType == 2)
      key = global::LocKeys2.KEY_GAME5_MOVEHISTORY_CHECK;
    else if (betType == 3)
      key = global::LocKeys2.KEY_GAME5_MOVEHISTORY_ALLIN;
    else if (betType == 4)
      key = global::LocKeys2.KEY_GAME5_MOVEHISTORY_CALL;
    else if (betType == 8)
      key = global::LocKeys2.KEY_GAME5_MOVEHISTORY_RAISE;
    else if (betType == 5)
    {
      key = global::LocKeys2.KEY_GAME5_MOVEHISTORY_BET;
    }
    else
    {
      // Any other type, such as 6, logs an error and adds no history line.
      if (betType != 7)
      {
        UnityEngine.Debug.LogError((object) ("Wrong!!! no BetType:" + (object) betType));
        return;
      }
      key = global::LocKeys2.KEY_GAME5_MOVEHISTORY_BLIND;
    }
    // Both the name and money placeholders are replaced. The money is written as the raw long
    // value.
    string content = LMMonoSingleton<LocManager>.GetInstance().GetText(key).Replace(this.MOVEHIS_KEY_NAME, playerName).Replace(this.MOVEHIS_KEY_MONEY, money.ToString());
    this.AppendMoveHistory(content);
  }

  public void OnResultEnd()
  {
    // Does nothing unless result playback was started. Otherwise it stops the result control and
    // resets the UI visuals and the 3D table before card positions are recomputed.
    if (!this.mIsStartPlayResult)
      return;
    this.mGameResultControl.Stop();
    this.ResetTableVisuals();
    this.m_3DController.ResetTable(false);
    this.m_3DController.RefreshCardPositions(true);
  }

  private void Update()
  {
    // The Escape key opens the exit box only when none is already open, so holding or repeating it
    // never stacks boxes.
    if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape) && this.mEscapeMessageBox == null)
      this.ShowEscapeMessageBox2();
    // The jackpot is re-requested at most once per 10 seconds of scaled game time. It is not
    // requested when the lower-cased object name ends in "v".
    if (UnityEngine.Time.time > this.mNextQueryJeackPotTime && !this.gameObject.name.ToLower().EndsWith("v"))
    {
      this.mNextQueryJeackPotTime = UnityEngine.Time.time + 10f;
      LMMonoSingleton<LobbyManager>.GetInstance().RequestJackpot();
    }
    // A non-positive mCheckCardEndTime means no card-check countdown is running.
    if ((double) this.mCheckCardEndTime <= 0.0)
      return;
    // The countdown uses real time and shows only while the end is still ahead and the remaining
    // time minus mCountSubTime is at most mCountAllTime. Example: 12.3 s left, sub 2, all 15 gives
    // 10.3 ≤ 15, so the text shows the ceiling, 13.
    if ((double) this.mCheckCardEndTime > (double) UnityEngine.Time.realtimeSinceStartup && (double) this.mCheckCardEndTime - (double) UnityEngine.Time.realtimeSinceStartup - (double) this.mCountSubTime <= (double) this.mCountAllTime)
    {
      string content = LMMonoSingleton<LocManager>.GetInstance().GetText(global::LocKeys2.KEY_GAME5_CHECK_CARD_TIME);
      this.mCheckCardTimeText.text = content.Replace(this.CHECK_CARD_KEY_TIME, UnityEngine.Mathf.Ceil(this.mCheckCardEndTime - UnityEngine.Time.realtimeSinceStartup).ToString());
    }
    else
      this.mCheckCardTimeText.text = string.Empty;
  }

  private void OnBackLobbyConfirm(MessageBoxResult result)
  {
    // The popup is closed whatever the answer; only OK continues.
    PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
    if (result != MessageBoxResult.enButton_OK)
      return;
    // The function page and last game id are stored before the net-tips page opens. Then a
    // back-to-lobby request with cmd 32 is sent as raw JSON.
    LMMonoSingleton<GameManager>.GetInstance().SetFunctionPage(FunctionPage.enFunc_DominoPage);
    LMMonoSingleton<GameManager>.GetInstance().SetLastGameId(this.mGameID);
    PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
    string str = UnityEngine.JsonUtility.ToJson((object) new ClientProto.CS_CMD_ROOM_BACKLOBBY()
    {
      cmd = 32
    });
    SocketManager.SendRaw(str, false);
  }

  private void OnSendHandCard(DominoProto.SC_SUBS_SEND_HAND_CARD handCard)
  {
    this.StopRunningEffects();
    // The first deal of a hand hides the 3D controller before dealing starts.
    if (handCard.isFirstTurn)
      this.SetController3DActive(false);
    this.mSendHandCard = handCard;
    System.Collections.Generic.List<int> intList = new System.Collections.Generic.List<int>();
    // Seats are ordered starting from the one after mZhuangJiaChair and wrapping round to it, so
    // the dealer chair is dealt last. Example: with 4 seats and dealer chair 1 the order is 2, 3,
    // 0, 1. Seats where IsActivePlaying() is false or IsPlayerFolded() is true are left out.
    for (int index = this.mZhuangJiaChair + 1; index < this.mGamePlayerList.Count; ++index)
    {
      if (this.mGamePlayerList[index].IsActivePlaying() && !this.mGamePlayerList[index].IsPlayerFolded())
        intList.Add(this.mGamePlayerList[index].GetChairIndex());
    }
    // mZhuangJiaChair must be below mGamePlayerList.Count, or this loop indexes past the end.
    for (int index = 0; index < this.mZhuangJiaChair + 1; ++index)
    {
      if (this.mGamePlayerList[index].IsActivePlaying() && !this.mGamePlayerList[index].IsPlayerFolded())
        intList.Add(this.mGamePlayerList[index].GetChairIndex());
    }
    // Both starting values are overwritten. The first turn passes 0 and 3 to DealCards, and any
    // later turn passes 3 and 1.
    int num = 0;
    int toCardNum = 4;
    if (handCard.isFirstTurn)
    {
      num = 0;
      toCardNum = 3;
    }
    else
    {
      num = 3;
      toCardNum = 1;
    }
    this.m_3DController.DealCards(intList.ToArray(), handCard.cardList, num, toCardNum, 0, handCard.isFirstTurn);
  }

  private void OnSitDownFailClosed(MessageBoxResult result)
  {
    // The result is ignored; the only effect is closing the message box.
    PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
  }

  [System.Diagnostics.DebuggerHidden]
  private System.Collections.IEnumerator ChipsFlyRoutine(
    int targetLevel,
    bool startFromZero,
    UnityEngine.GameObject chipsRoot,
    long currentGold,
    float stepDelay = 0.1f,
    bool readCountFromText = false)
  {
    // Not an iterator itself. The state object receives every argument plus the owner and is
    // returned as the enumerator, so nothing runs until it is advanced, for example by
    // StartCoroutine.
    RootForPointGame.ChipsFlyRoutineState routineState = new RootForPointGame.ChipsFlyRoutineState();
    routineState.startFromZero = startFromZero;
    routineState.owner = this;
    routineState.stepDelay = stepDelay;
    routineState.targetLevel = targetLevel;
    routineState.currentGold = currentGold;
    routineState.chipsRoot = chipsRoot;
    routineState.readCountFromText = readCountFromText;
    return (System.Collections.IEnumerator) routineState;
  }

  private void OnNoticeBet(DominoProto.SC_SUBS_NOTICE_BET noticeBet)
  {
    this.StopRunningEffects();
    this.m_3DController.RemoveFinishedMidCards();
    this.mGame4PlayerArray[0].KillMoveTweens();
    int iCharId = noticeBet.iCharId;
    int remaindSec = noticeBet.remaindSec;
    int roomChar = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
    UnityEngine.Debug.LogError((object) ("MyChairId:" + (object) roomChar + ":" + (object) noticeBet.iCharId));
    // Setting the end one second in the past makes Update clear the card-check countdown text on
    // the next frame.
    this.mCheckCardEndTime = UnityEngine.Time.realtimeSinceStartup - 1f;
    // The tip is shown only when the turn belongs to the local player.
    if (roomChar == iCharId)
      this.ShowTip(this.BuildBetNoticeText(noticeBet));
    // Timer values are updated only for a positive remaining time, so a zero or negative value
    // leaves the seat display as it was.
    if (remaindSec > 0)
      this.m_3DController.UpdatePlayerInfoValues(iCharId, remaindSec, remaindSec);
    if (roomChar == iCharId)
    {
      if (this.mUserBar != null)
        this.mUserBar.ExitPreSelect();
      // Without a turn bar the method returns early, so the turn sound is not played either.
      if (this.mTurnBar == null)
        return;
      // The chair id is used directly as an index into mGamePlayerList.
      long totalBet = this.mGamePlayerList[iCharId].GetTurnAllChip();
      long betGoldToServer = this.mGamePlayerList[iCharId].GetChipTurnAmount();
      LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(global::SoundIds2.DOMINO_TRUN_ON));
      this.mTurnBar.ShowNoticeBet(noticeBet, totalBet, betGoldToServer);
    }
    else
    {
      if (this.mTurnBar == null)
        return;
      // For another player's turn, the local turn bar is hidden after a delay.
      this.mTurnBar.AnimateHideBarDelayed();
    }
  }

  public void OnShowPlayerCard(DominoProto.SC_SUBS_COMP_CARDS_RES compResult)
  {
    DominoProto.CmpPlayer[] allPlayerCmpRes = compResult.AllPlayerCmpRes;
    int num = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
    // Every seat is reset first, so only seats named in the result end up with shown cards.
    for (int index = 0; index < this.mGamePlayerList.Count; ++index)
      this.mGamePlayerList[index].ResetPokerGame();
    for (int index = 0; index < allPlayerCmpRes.Length; ++index)
    {
      // The local player's own chair is skipped. Its hole cards are not re-sent to the seat.
      if (num != allPlayerCmpRes[index].CharId)
        this.m_3DController.UpdateSeatCards(allPlayerCmpRes[index].CharId, allPlayerCmpRes[index].holeCards, true);
    }
  }

  public void SetResultFinalJetton(DominoProto.CmpPlayer[] players)
  {
    // A null array is a no-op. Ids with no active player are skipped, and the others get both
    // their UI chip amount and their 3D seat jetton set.
    if (players == null)
      return;
    PointGame.UIPointPlayer uiPointPlayer = null;
    for (int index = 0; index < players.Length; ++index)
    {
      uiPointPlayer = this.FindActivePlayerById(players[index].playerid);
      if (uiPointPlayer != null)
      {
        uiPointPlayer.ShowChipAmount(players[index].totalJetton);
        this.m_3DController.SetSeatJetton(uiPointPlayer.GetChairIndex(), players[index].totalJetton);
      }
    }
  }

  private void AppendWinTypeHistory(string playerName, int[] cards, int winType)
  {
    string content = string.Empty;
    // A null cards array returns before winType is looked at, so no history is added for any type.
    if (cards == null)
      return;
    if (winType == 1)
    {
      int num1 = 0;
      int num2 = 0;
      if (cards.Length >= 2)
      {
        // Each card contributes its units plus its tens digit. Example: cards 34 and 15 give
        // 3+4+1+5=13, so num1 is 3; remaining cards 26 and 42 give 14, so num2 is 4, shown "3/4".
        num1 = (cards[0] % 10 + cards[0] / 10 % 10 + cards[1] % 10 + cards[1] / 10 % 10) % 10;
        for (int index = 2; index < cards.Length; ++index)
          num2 += cards[index] % 10 + cards[index] / 10 % 10;
        num2 %= 10;
      }
      // With fewer than two cards, the line shows 0/0.
      content = "<color=#ffffff>  " + playerName + " : </color>" + num1.ToString() + "/" + num2.ToString();
      this.AppendMoveHistory(content);
    }
    else
    {
      content = "<color=#ffffff>  " + playerName + " : </color>";
      switch (winType)
      {
        case 2:
          content += LMMonoSingleton<LocManager>.GetInstance().GetText(global::LocKeys2.KEY_GAME5_WIN_TYPE_BIG_SERIES);
          break;
        case 3:
          content += LMMonoSingleton<LocManager>.GetInstance().GetText(global::LocKeys2.KEY_GAME5_WIN_TYPE_SMALL_SERIES);
          break;
        case 4:
          content += LMMonoSingleton<LocManager>.GetInstance().GetText(global::LocKeys2.KEY_GAME5_WIN_TYPE_TWIN_SERIES);
          break;
        case 5:
          content += LMMonoSingleton<LocManager>.GetInstance().GetText(global::LocKeys2.KEY_GAME5_WIN_TYPE_SIX_GOD);
          break;
      }
      // winType 0 adds nothing. Any value outside 0 to 5 still adds the name line with no type
      // label.
      if (winType == 0)
        return;
      this.AppendMoveHistory(content);
    }
  }

  /// <summary>
  /// Read-only access to mRoomID for other code in the same assembly.
  /// </summary>
  internal string RoomId
  {
    get
    {
      return this.mRoomID;
    }
  }

  /// <summary>
  /// Chat events are received and ignored.
  /// </summary>
  private void OnChatMessage(int eventId, object data)
  {
  }

  private void ResetAllPlayerFlags()
  {
    // Clears the playing flag on every entry of mGame4PlayerArray.
    for (int index = 0; index < this.mGame4PlayerArray.Length; ++index)
      this.mGame4PlayerArray[index].SetPlaying(false);
  }

  private void UpdateSeatedButtons()
  {
    int num = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
    // A negative chair means the local player is not seated. The jackpot-buy and chat buttons are
    // shown only while seated.
    if (num < 0)
    {
      this.mGame4BuyJackpot.gameObject.SetActive(false);
      this.mChatButton.gameObject.SetActive(false);
    }
    else
    {
      this.mGame4BuyJackpot.gameObject.SetActive(true);
      this.mChatButton.gameObject.SetActive(true);
    }
  }
}
