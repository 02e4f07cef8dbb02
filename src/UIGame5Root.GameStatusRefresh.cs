/*
 * Rebuilds the table view of the game UI from a full server status snapshot, and holds the smaller
 * handlers around it: pot results, move history, chip digit rolls, stand-up events, card reveals,
 * the back page and routing of incoming domino network events. RefreshGameStatus first clears
 * players, all-in chip stacks, pot text and timers, then replays pots, the dealer marker, each
 * chair's bets and the local player's cards from the snapshot. Network events pass through
 * DispatchNetMessage, which drops stale ones by logic sequence before handing each to its handler.
 * Seat lookups go through LobbyManager.FindMySeatChair, where a negative chair means the local
 * user is not seated, and many paths branch on that.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Game5;
using System.Linq;
using System.Collections.Generic;
using DG.Tweening;
using ClientProto;
using DominoProto;

public partial class UIGame5Root : MonoBehaviour {

	/// <summary>
	/// Everything is reset before anything is rebuilt, so a snapshot can be applied over any
	/// earlier table state; mSendHandCard is rebuilt further down only for the local seated chair.
	/// </summary>
	private void RefreshGameStatus(DominoProto.SC_SUBS_GAME_STATUS gameData, bool isSetting) {
		mSendHandCard = null;
		mZhuangJiaChair = gameData.button;

		ResetPlayerHands();

		PageManager.ClosePopupByKey(PageManager.WinJackpotPagePrefab);
		mCheckCardTimeText.text = string.Empty;
		mCheckCardEndTime = 0;
		mGameResultControl.Stop();
		ResetAllPlayers();
		mAddChipsButton.gameObject.SetActive(false);
		HideGame4Players();

		// Only seats that are actively playing are released here; the other seats keep their
		// state.
		for (int i = 0; i < mGamePlayerList.Count; i++) {
			if (mGamePlayerList[i].IsActivePlaying()) {
				mGamePlayerList[i].ReleasePlayerSlot();
			}
		}
		mRoomUniqueId.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_ROOMID_PRE) + gameData.gameUniqueId;
		// A unique id of zero or less hides the label, though its text is still set above.
		if (gameData.gameUniqueId <= 0) {
			mRoomUniqueId.gameObject.SetActive(false);
		} else {
			mRoomUniqueId.gameObject.SetActive(true);
		}
		// Only all-in roots that are currently active are reset and hidden, while every text is
		// zeroed; this loop indexes mGame5AllinChipsText by the same i, so it needs at least as
		// many entries as the roots.
		if (mGame5AllinChipsRoot != null) {
			for (int i = 0; i < mGame5AllinChipsRoot.Length; i++) {
				if (mGame5AllinChipsRoot[i] != null && mGame5AllinChipsRoot[i].activeSelf) {
					mGame5AllinChipsRoot[i].transform.Find("Chips").GetComponent<Image>().sprite = mChipsImage[0];
					mGame5AllinChipsRoot[i].transform.Find("Chips").gameObject.SetActive(false);
					mGame5AllinChipsRoot[i].transform.Find("Chips (1)").gameObject.SetActive(false);
					mGame5AllinChipsRoot[i].transform.Find("Chips (2)").gameObject.SetActive(false);
					mGame5AllinChipsRoot[i].transform.Find("Chips (3)").gameObject.SetActive(false);
					mGame5AllinChipsRoot[i].transform.Find("Chips (4)").gameObject.SetActive(false);
					mGame5AllinChipsRoot[i].transform.Find("Chips (5)").gameObject.SetActive(false);
					mGame5AllinChipsRoot[i].transform.Find("Chips (6)").gameObject.SetActive(false);
					mGame5AllinChipsRoot[i].transform.Find("Chips (7)").gameObject.SetActive(false);
					mGame5AllinChipsRoot[i].SetActive(false);
				}
				if (mGame5AllinChipsText[i] != null) {
					mGame5AllinChipsText[i].text = "0";
				}
			}
		}
		// Kill(true) completes the running pot tween before the text is zeroed, so a finishing
		// tween cannot overwrite the reset value.
		if (mTablePotChange != null) {
			mTablePotChange.Kill(true);
			mTableJackPotText.text = "000000000";
		}
		if (mGame4BuyJackpot != null) {
			mGame4BuyJackpot.Init();
		}
		mLastTurnBuyJackPotValue.gameObject.SetActive(false);
		long tempAllPotSum = 0;
		// Every pot value goes into the total, but only nonzero pots get a chip item:
		// GetChipsText(true) supplies one, its parent is set to unit scale, labelled with the
		// formatted amount and animated with zero delay.
		if (gameData.potShow != null) {
			for (int i = 0; i < gameData.potShow.Length; i ++) {
				tempAllPotSum += gameData.potShow[i];
				if (gameData.potShow[i] != 0) {
					GameObject item = GetChipsText(true).transform.parent.gameObject;
					item.transform.localScale = new Vector3(1f, 1f, 1f);
					GetChipsText(false).text = CoinFormatter.MoneyMinus(gameData.potShow[i]);
					ResizeChipsBox(GetChipsText(false));
					StartChipsAnimation(gameData.potShow[i], item, true, 0.0f, false);
				}
			}
		}

		// PadLeft only pads and never truncates, so a total of 1234 shows as 000001234 and a
		// ten-digit total stays at ten digits.
		mTableJackPotText.text = tempAllPotSum.ToString().PadLeft(9, '0');
		mAllGameChip = tempAllPotSum;
		Debug.LogError("allGameChip:" + mAllGameChip);
		int temp = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
		// All players are tweened to the off state first so that only the dealer chair ends up
		// marked; gameData.button must be a valid index into mGamePlayerList.
		for (int i = 0; i < mGamePlayerList.Count; i++) {
			mGamePlayerList[i].TweenPlayerMove(false, null, false);
		}
		Debug.LogError("Dutton:" + gameData.button + ":" + temp);
		Tween tweenTemp = mGamePlayerList[gameData.button].TweenPlayerMove(true, null, true);
		// A default callback is set so OnComplete always receives a non-null delegate.
		if (playerTweenCallback == null) {
			playerTweenCallback = DoNothing2;
		}
		tweenTemp.OnComplete(playerTweenCallback);
		ResetGrilAnimation();

		mIsGameStart = false;
		// Per-chair bet state is restored only for status 2; the jackpot choice and coin balance
		// after this block are applied for every status.
		if (gameData.gameStatus == 2) {
			for (int i = 0; i < gameData.chairStatusList.Length; i++) {
				mGamePlayerList[gameData.chairStatusList[i].charId].SetTurnChipAmount(gameData.chairStatusList[i].iTurnJetton);
				mGamePlayerList[gameData.chairStatusList[i].charId].SetBetValue(gameData.chairStatusList[i].betType);
				mGamePlayerList[gameData.chairStatusList[i].charId].SetIsPlayingFlag(gameData.chairStatusList[i].isPlaying);
				mGamePlayerList[gameData.chairStatusList[i].charId].ShowTurnChipValue(gameData.chairStatusList[i].totalJetton, false);
				// Bet type 1 restores a fold and re-adds turn chips as a fold bet; type 3 with no
				// turn chips adds nothing; any other positive type is cast to BetActionType and
				// re-added; type 0 with turn chips is re-added as a fold bet.
				if (gameData.chairStatusList[i].betType > 0) {
					if (gameData.chairStatusList[i].iTurnJetton == 0 && gameData.chairStatusList[i].betType == 3) {
						
					} else if (gameData.chairStatusList[i].betType == 1) {
						mGamePlayerList[gameData.chairStatusList[i].charId].RefreshFoldState();
						mGamePlayerList[gameData.chairStatusList[i].charId].ConfirmFold();
						if(gameData.chairStatusList[i].iTurnJetton > 0){
							// The amount set at the top of this loop is zeroed first, and
							// AddTurnBet then applies iTurnJetton with its bet type.
							mGamePlayerList[gameData.chairStatusList[i].charId].SetTurnChipAmount(0);
							mGamePlayerList[gameData.chairStatusList[i].charId].AddTurnBet(BetActionType.enTPBetState_FOLD, gameData.chairStatusList[i].iTurnJetton, true);	
						}
					} else {
						mGamePlayerList[gameData.chairStatusList[i].charId].SetTurnChipAmount(0);
						mGamePlayerList[gameData.chairStatusList[i].charId].AddTurnBet((BetActionType)gameData.chairStatusList[i].betType, gameData.chairStatusList[i].iTurnJetton,true);
					}
				} else if (gameData.chairStatusList[i].iTurnJetton > 0) {
					mGamePlayerList[gameData.chairStatusList[i].charId].SetTurnChipAmount(0);
					mGamePlayerList[gameData.chairStatusList[i].charId].AddTurnBet(BetActionType.enTPBetState_FOLD, gameData.chairStatusList[i].iTurnJetton,true);
				}

				if (!gameData.chairStatusList[i].isPlaying) {
					mGamePlayerList[gameData.chairStatusList[i].charId].RefreshFoldState();
				}
				// mIsGameStart becomes true as soon as any one chair in the snapshot is playing.
				if (gameData.chairStatusList[i].isPlaying) {
					mIsGameStart = true;
				}
			}
			if (mIsGameStart) {
				AccountBaseInfo tempRES = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo();
				// A seated local user who is watching but not playing still gets their card area
				// shown while a round runs.
				for (int i = 0; i < mGamePlayerList.Count; i++) {
					if (mGamePlayerList[i].IsSeatWatching() && !mGamePlayerList[i].GetIsPlaying() 
					    && mGamePlayerList[i].GetPlayerId() == tempRES.id) {
						mGamePlayerList[i].SetPokerVisible(true);
					}
				}
			}

			Debug.LogError("gameStatus.leftSendCardTime:" + gameData.leftSendCardTime + ":" +  gameData.leftCheckCardTime + ":" + gameData.gamePlayingStatus + ":" + gameData.leftCheckCardTime);
			// A remaining deal time of zero or less means dealing has finished and cards can be
			// shown directly.
			bool isShowCard = gameData.leftSendCardTime <= 0;

			bool ShowPublicCard = true;
			if (gameData.gamePlayingStatus >= 2) {
				RefreshPlayingStatus(gameData);
			}
			// The check-card countdown only runs from playing status 3 up and when time remains;
			// the value is divided by 1000 and added to realtimeSinceStartup, so 15000 ends 15
			// seconds from now on that clock.
			if (gameData.gamePlayingStatus >= 3 && gameData.leftCheckCardTime4 > 0) {
				mCheckCardEndTime = gameData.leftCheckCardTime4 / 1000 + Time.realtimeSinceStartup;

                mCountAllTime = mCountTableTime;
                mCountSubTime = 0;
            }
            else {
                mCountAllTime = 0;
                mCountSubTime = 0;
            }
			// Status 1 shows the shuffle, and later branches use status 1 to keep hole cards
			// hidden.
			if (gameData.gamePlayingStatus == 1) {
				SetShuffleVisible(true);
			}
			for (int i = 0; i < gameData.chairStatusList.Length; i++) {
				print(i + "-------chair is playing---------- " + gameData.chairStatusList[i].isPlaying);
				if (gameData.chairStatusList[i].isPlaying) {
					// The local chair is compared with the seat found earlier, so a watcher's
					// chair (-1) never matches.
					if (gameData.chairStatusList[i].charId == temp) {
						Debug.LogError("MyChairStatus:" + gameData.chairStatusList[i].betType);
						// With bet type 1 the room's fixed rules are parsed from JSON, and the
						// add-chips button appears only while the chair's total is below maxGold;
						// otherwise seat bans are refreshed.
						if (gameData.chairStatusList[i].betType == 1) {
							DominoProto.FixRoomTexasInfo tempFixRoomInfo = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody().roomInfo.fixRoomPrivate);
							if (tempFixRoomInfo.maxGold > gameData.chairStatusList[i].totalJetton) {
								mAddChipsButton.gameObject.SetActive(true);
							}
						} else {
							UpdateBanOnSeat();
						}
                        if (gameData.chairStatusList[i].lastTurnBuyJackpot > 0)
                        {
                            mLastTurnBuyJackPotValue.gameObject.SetActive(true);
							mLastTurnBuyJackPotValue.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_BOUGHT_JACKPOT) + gameData.chairStatusList[i].lastTurnBuyJackpot;
                        }
                        else
                        {
                            mLastTurnBuyJackPotValue.gameObject.SetActive(false);
                        }

						// The local hole cards are kept in mSendHandCard so later code can reuse
						// them.
						mSendHandCard = new DominoProto.SC_SUBS_SEND_HAND_CARD();
						mSendHandCard.cardList = gameData.chairStatusList[i].holeCards;
						Debug.LogError("isShowCard:" + gameData.leftSendCardTime + "isShowCard :" + isShowCard + " gameStatus.gamePlayingStatus: " + gameData.gamePlayingStatus);
						// While dealing is still in progress, cards are placed face down and the
						// deal animation resumes with the time left; clearing ShowPublicCard stops
						// the public-only animation below from running a second time.
						if (!isShowCard && gameData.gamePlayingStatus >= 2) {
							mGamePlayerList[temp].ShowCardsDefault(mSendHandCard.cardList, false, 0,true,gameData.chairStatusList[i].throughCardShow);
							mGamePlayerList[temp].GetSendCardAnimation().SetCardState(3, true);
							PlaySendCardAnimation(gameData.chairStatusList[i].holeCards, gameData.leftSendCardTime, gameData.gamePlayingStatus < 4);
							ShowPublicCard = false;
						} else if (gameData.gamePlayingStatus != 1) {
							mGamePlayerList[temp].ShowCardsDefault(mSendHandCard.cardList, true, 0.65f, true,gameData.chairStatusList[i].throughCardShow);
						}
						
						// A hand label is computed only for exactly four hole cards.
						if(mSendHandCard.cardList.Length == 4){
							string pkType = CardTextFormatter.GetWinTypeLabel(mSendHandCard.cardList);
							mGamePlayerList[temp].ShowPlayerTextHint(pkType,0);
						}
						// continue skips the rest of this chair's handling, so the watch count
						// below is updated only for other chairs.
						continue;
					} else {
						// A throughCardShow of -1 leaves the other player's watch count unchanged.
						if (gameData.chairStatusList[i].throughCardShow != -1) {
							mGamePlayerList[gameData.chairStatusList[i].charId].UpdateWatchCount(gameData.chairStatusList[i].throughCardShow);
						}
					}
				}
			}

			// If the local player's cards did not start the deal animation, it still runs here
			// without hole cards so the public cards are dealt.
			if (!isShowCard && ShowPublicCard && gameData.gamePlayingStatus >= 2) {
				PlaySendCardAnimation(null, gameData.leftSendCardTime, gameData.gamePlayingStatus < 4);
			}

			int chair = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
			// The pending bet prompt is replayed only when the current turn belongs to the local
			// chair.
			if (gameData.noticeBet != null && chair == gameData.curOpChair) {
				ProcessNoticeBet(gameData.noticeBet);
			}

			// When another chair holds the turn, the local user bar is refreshed only for a
			// seated, playing user whose bet state is not 1.
			if (chair != gameData.curOpChair && temp >= 0) {
				Debug.LogError("mastPlaying:" + mGamePlayerList[temp].GetIsPlaying());
				if (mGamePlayerList[temp].GetIsPlaying() && mGamePlayerList[temp].GetBetState() != 1) {
					UpdateUserBarState();
				}
			}
            // Both a positive remaining time and a non-negative current chair are needed before
            // the turn timer is shown on that chair.
            if (gameData.curOpRemainSec > 0 && gameData.curOpChair >= 0)
            {
                mGamePlayerList[gameData.curOpChair].ShowBetInfo(gameData.curOpRemainSec, gameData.curOpAllSce);
            }
		}

		// Stays 0 when the local user has no chair in the list, so the jackpot checkbox shows no
		// selection.
		int thisBuyJackpot = 0;
		for (int i = 0; i < gameData.chairStatusList.Length; i++) {
			if (gameData.chairStatusList[i].charId == temp) {
				thisBuyJackpot = gameData.chairStatusList[i].thisTurnBuyJackpot;
			}
		}
		if (mGame4BuyJackpot != null) {
			mGame4BuyJackpot.ShowSelectedCheck(thisBuyJackpot);
		}
		bool isLocalUser = false;
		// The seated player's in-table package amount sets the coin balance; if the local user has
		// no chair in the list, myAllPackageMoney is used unless it is negative.
		for (int i = 0; i < gameData.chairStatusList.Length; i++) {
			if (gameData.chairStatusList[i].charId == temp) {
				isLocalUser = true;
				LMMonoSingleton<LoginManager>.GetInstance().SetCoinAmount(gameData.chairStatusList[i].allPacketJetton);
                break;
			}
		}
        if (!isLocalUser && gameData.myAllPackageMoney >= 0)
        {
            LMMonoSingleton<LoginManager>.GetInstance().SetCoinAmount(gameData.myAllPackageMoney);
        }

		mPublicPokerList.Clear();
	}

	/// <summary>
	/// Shows the pot result.
	/// </summary>
	/// <param name="settle">Settle.</param>
	/// <param name="isNothing">If set to <c>true</c> is nothing.</param>
	public void ShowPotResult(DominoProto.PotCmpRes settle, bool isNothing) {
		// Shows the result for four seconds and logs it from the first compared player, so
		// CmpPlayerList must not be empty; isNothing picks code 75, otherwise 74.
		ShowPotResult(settle, 4.0f, isNothing);
		int settlement = isNothing== false? 74:75;
		AddMoveHistoryEntry(settle.CmpPlayerList[0].nickName, settlement, settle.CmpPlayerList[0].winJetton
		  		, settle.CmpPlayerList[0].feeJetton, settle.CmpPlayerList[0].cardType, settle.CmpPlayerList[0].cardList);
	}

	/// <summary>
	/// Games the start move history.
	/// </summary>
	/// <param name="gameNum">Game number.</param>
	private void ShowGameStartMoveHistory(int gameNum) {
		// The game number replaces MOVEHIS_KEY_GAMENUM in the localized template, and a newline
		// ends the history line.
		string historyLine = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_MOVEHISTORY_GAME_START);
		historyLine = historyLine.Replace(MOVEHIS_KEY_GAMENUM, gameNum.ToString());
		historyLine += "\n";
		AddMoveHistory(historyLine);
	}

	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <returns>The instance.</returns>
	public static UIGame5Root GetInstance() 
	{
		// Returns the static _instance field as it stands.
		return _instance;
	}

	/// <summary>
	/// The digits are reversed so index 0 is the least significant digit: "305" becomes "503",
	/// giving mCenterText[0]="5", [1]="0", [2]="3", and every higher slot "0"; digits beyond
	/// mCenterText.Count are not shown.
	/// </summary>
	private void SetChipDigits(char[] chipsNum, bool needAnimal) {

		char[] tempChipsList = new char[chipsNum.Length];
		chipsNum.CopyTo(tempChipsList, 0);
		Array.Reverse(tempChipsList);

		string reversedDigits = new string(tempChipsList);
		
		if (!needAnimal) {
			for (int i = 0; i < mCenterText.Count; i++)
			{
				if (i < reversedDigits.Count()) {
					mCenterText[i].text = reversedDigits[i] + "";
				} else {
					mCenterText[i].text = "0";
				}
				
			}
		} 
		else 
		{
			// Pending jump tweens are completed and removed first so every text starts from its
			// final position before new tweens start.
			while (mJumpTweenerLst.Count > 0) {
				
				mJumpTweenerLst[0].Complete();
				mJumpTweenerLst.RemoveAt(0);
			}

			// The row height sets how far digits travel; the sign of mJumpSpeed picks whether new
			// digits come from above or below, and mOtherText needs at least as many entries as
			// mCenterText.
			float sizeY = mCenterText[0].rectTransform.sizeDelta.y;
			for (int i = 0; i < mCenterText.Count; i++) 
			{

				if (i < reversedDigits.Count()) {
					mOtherText[i].text = reversedDigits[i] + "";
				} else {
					mOtherText[i].text = "0";
				}
				
				mCenterText[i].rectTransform.anchoredPosition 
					= new Vector2(mCenterText[i].rectTransform.anchoredPosition.x, 0);
				mOtherText[i].rectTransform.anchoredPosition 
					= new Vector2(mCenterText[i].rectTransform.anchoredPosition.x, (mJumpSpeed > 0 ? 1 : -1) * sizeY);

				// Only changed digits roll, each delayed by mJumpDelay times its position, and the
				// two references are then swapped so mCenterText always holds the visible text.
				if (mCenterText[i].text != mOtherText[i].text) 
				{
					TweenTextPosition(mCenterText[i], (mJumpSpeed > 0 ? -1 : 1) * sizeY, mJumpDelay * i);
					TweenTextPosition(mOtherText[i], 0, mJumpDelay * i);
					
					var tempText = mCenterText[i];
					mCenterText[i] = mOtherText[i];
					mOtherText[i] = tempText;
				}
			}
		}
	}

	/// <summary>
	/// Gets the player five PTN.
	/// </summary>
	/// <returns>The player five PTN.</returns>
	/// <param name="patternIndex">Pattern index.</param>
	public GameObject GetFivePtnPlayerObject(int patternIndex)
	{
		// Any index outside 0 to 4 falls back to 0, so 7 or -1 returns the first pattern object.
		patternIndex = patternIndex >= 0 && patternIndex <= 4 ? patternIndex : 0;
		return mPlayerFivePtn[patternIndex];
	}

	/// <summary>
	/// Shows the pot comparison.
	/// </summary>
	/// <param name="settle">Settle.</param>
	/// <param name="isNothing">If set to <c>true</c> is nothing.</param>
	public void ShowPotComparison(DominoProto.PotCmpRes settle, bool isNothing) {
		// Same flow as ShowPotResult: four seconds of display, then a history entry from the first
		// compared player with code 74 or 75.
		ShowPotResult(settle, 4, isNothing);
		int settlement = isNothing== false? 74:75;
		AddMoveHistoryEntry(settle.CmpPlayerList[0].nickName, settlement, settle.CmpPlayerList[0].winJetton
		  		, settle.CmpPlayerList[0].feeJetton, settle.CmpPlayerList[0].cardType, settle.CmpPlayerList[0].cardList);
	}

	public bool IsDealerChair2(int chair)
	{
		// A negative chair is never the dealer, even when mZhuangJiaChair is negative too.
		if (chair < 0) {
			return false;
		}
		if (chair == mZhuangJiaChair) {
			return true;
		}
		return false;
	}

	public int GetLogicSeq() {
		return mLogicSeq;
	}

	private void RefreshChatAndJackpotButtons()
	{
		// Jackpot purchase and chat are shown only to a seated user, and both are hidden for
		// watchers.
		int myChair = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
		if (myChair < 0) {
			mGame4BuyJackpot.gameObject.SetActive(false);
			mChatButton.gameObject.SetActive(false);
		} else {
			mGame4BuyJackpot.gameObject.SetActive(true);
			mChatButton.gameObject.SetActive(true);
		}
	}

	private void ResetTableForNewRound()
	{
		// Unlike the snapshot reset, every all-in root is reset whether active or not and every
		// player slot is released.
		mPublicPokerList.Clear();
		for (int i = 0; i < mGame5AllinChipsRoot.Length; i++) {
			mGame5AllinChipsRoot[i].transform.Find("Chips").GetComponent<Image>().sprite = mChipsImage[0];
			mGame5AllinChipsRoot[i].transform.Find("Chips").gameObject.SetActive(false);
			mGame5AllinChipsRoot[i].transform.Find("Chips (1)").gameObject.SetActive(false);
			mGame5AllinChipsRoot[i].transform.Find("Chips (2)").gameObject.SetActive(false);
			mGame5AllinChipsRoot[i].transform.Find("Chips (3)").gameObject.SetActive(false);
			mGame5AllinChipsRoot[i].transform.Find("Chips (4)").gameObject.SetActive(false);
			mGame5AllinChipsRoot[i].transform.Find("Chips (5)").gameObject.SetActive(false);
			mGame5AllinChipsRoot[i].transform.Find("Chips (6)").gameObject.SetActive(false);
			mGame5AllinChipsRoot[i].transform.Find("Chips (7)").gameObject.SetActive(false);
			mGame5AllinChipsRoot[i].SetActive(false);
		}
		if (mTablePotChange != null) {
			mTablePotChange.Kill(true);
			mTableJackPotText.text = "000000000";
		}
		for (int i = 0; i < mGamePlayerList.Count; i++) {
			mGamePlayerList[i].ReleasePlayerSlot();
		}
		if (mUserBar != null) {
			mUserBar.DisplayUserBarInfo();
		}
		SetShuffleVisible(false);
	}

	private void HandleBackToLobby(MessageBoxResult result)
	{
		// The message box is closed for every answer, but only OK leaves: the function page and
		// last game id are stored, a network tip page is opened and a back-to-lobby command with
		// cmd 32 is sent as raw JSON.
		PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
		if (result == MessageBoxResult.enButton_OK) {
			LMMonoSingleton<GameManager>.GetInstance().SetFunctionPage(FunctionPage.enFunc_DominoPage);
			LMMonoSingleton<GameManager>.GetInstance().SetLastGameId(mGameID);
			PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
			string backLobbyJson = JsonUtility.ToJson(new ClientProto.CS_CMD_ROOM_BACKLOBBY() { cmd = 32 });
			SocketManager.SendRaw(backLobbyJson, false);
		}
	}

	private void ResetPlayerHands()
	{
		// Clears the turn chips of each player in mGame4PlayerArray.
		for (int i = 0; i < mGame4PlayerArray.Length; i++) {
			mGame4PlayerArray[i].ResetTurnChip();
		}
	}

	private void RefreshJackpotVisibility()
	{
		// Same visibility rule as RefreshChatAndJackpotButtons: jackpot purchase and chat are
		// shown only when the local user has a seat.
		int myChair = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
		if (myChair < 0) {
			mGame4BuyJackpot.gameObject.SetActive(false);
			mChatButton.gameObject.SetActive(false);
		} else {
			mGame4BuyJackpot.gameObject.SetActive(true);
			mChatButton.gameObject.SetActive(true);
		}
	}

	private void HandleStandUp2(int eventId, object data)
    {
        UnityEngine.Debug.Log(" ========================== HandleUpdateStandUpEvent ==========================");
		int myChair = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
        StandUpEventArgs standUpEvent = (StandUpEventArgs)data;
        // An event whose logic sequence fails the check is dropped before any table state changes.
        if (CheckLogicSeqAndRevert(standUpEvent.roomEvent.logicSeq))
        {
            return;
        }
		int seat = standUpEvent.chair;
		AddPlayerLeaveHistory(mGamePlayerList[seat].GetPlayerName());
		// The turn total is read before OnPlayerLost so it can be passed in while the slot still
		// holds it.
		long turnAllChip = mGamePlayerList[seat].GetTurnAllChip();
		// A watching seat switches to watch mode and loses the add-chips button.
		if (mGamePlayerList[seat].IsSeatWatching())
		{
			mGamePlayerList[seat].SetPlayerMode(PlayerRole.enPlayerMode_Watch, true);

			UpdateBanOnSeat();
			mAddChipsButton.gameObject.SetActive(false);
		}

		ClientProto.SC_CMD_ROOM_ENTER_body enterRoomData = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
		ClientProto.RoomMember[] memberlist = enterRoomData.memberlist;
		mGamePlayerList[seat].OnPlayerLost(turnAllChip);
		// The cached room member list is rebuilt one shorter without the leaving chair; this
		// happens only when that chair is found, so the new length is never negative.
		for (int i = 0; i < memberlist.Length; i++) {
			if (memberlist[i].chair == seat) {
				enterRoomData.memberlist = new ClientProto.RoomMember[memberlist.Length - 1];
				int lastIndex = 0;
				for (int j = 0; j < memberlist.Length; j++) {
					if (memberlist[j].chair != seat) {
						enterRoomData.memberlist[lastIndex] = memberlist[j];
						lastIndex++;
					}
				}
				break;
			}
		}
		if (mUserBar != null) {
			mUserBar.DisplayUserBarInfo();
		}
		UpdateOpenSeat();
		RefreshChatAndJackpotButtons();
		// A tip appears only for the local chair with a non-empty reason that parses above zero;
		// int.Parse throws on a non-numeric reason.
		if (standUpEvent.roomEvent.reason != null && standUpEvent.roomEvent.reason.Length > 0 && standUpEvent.roomEvent.chair == myChair && int.Parse(standUpEvent.roomEvent.reason) > 0) {
			GameManager.ShowErrorTips(standUpEvent.roomEvent.reason, GameManager.MessageBoxKind.enType_Tip, string.Empty);
		}
    }

	public void ShowAllPlayerCards(DominoProto.SC_SUBS_COMP_CARDS_RES result)
	{
		DominoProto.CmpPlayer[] tempResult = result.AllPlayerCmpRes;
		int selfChairID = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
		// Markers are shown on every player before any hands are revealed.
		for (int i = 0; i < mGamePlayerList.Count; i++)
		{
			mGamePlayerList[i].ShowPokerMarker();
		}

		for (int i = 0; i < tempResult.Length; i++)
		{
			// The local chair is skipped, and each other compared hand gets a flip sound and is
			// revealed with its directOver flag.
			if(selfChairID != tempResult[i].CharId)
			{
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_FLIPPING_CARDS));
				
				mGamePlayerList[tempResult[i].CharId].ShowCardsNotOwner(tempResult[i].holeCards, tempResult[i].directOver);
			}
		}
	}

	private string GetRoomTypeName(RoomType roomType)
	{
		// An unlisted room type returns an empty string.
		string backname = string.Empty;
		switch(roomType) {
			case RoomType.enRoomType_Smallest :
				backname = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_ROOMLIST_TAP_SAMLLEST);
				break;
			case RoomType.enRoomType_Small :
				backname = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_ROOMLIST_TAP_SAMLL);
				break;
			case RoomType.enRoomType_Medium :
				backname = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_ROOMLIST_TAP_MEDIUM);
				break;
			case RoomType.enRoomType_Large :
				backname = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_ROOMLIST_TAP_LARGE);
				break;
			case RoomType.enRoomType_VIP :
				backname = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_ROOMLIST_TAP_VIP);
				break;
		}
		return backname;
	}

    private void PlayBackPageTransition()
    {
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
		
        // The animation restarts from time zero on layer 0 on every press.
        if (mBackAnimator != null)
        {
            mBackAnimator.Play("ui_quan", 0, 0f);
        }
        GameObject obj = PageManager.OpenPage(PageManager.Game5BackPageAltPath(), false);
        if (obj != null)
        {
            // Every UIGame5BackPage under the opened page has its current path set.
            UIGame5BackPage[] backPages = obj.GetComponentsInChildren<UIGame5BackPage>();
            if (backPages != null)
            {
                foreach (UIGame5BackPage page in backPages)
                {
                    page.SetCurrentPath();
                }
            }
        }
    }

	private void DispatchNetMessage(int eventId, object data)
	{
		// data must be a DominoEvent; the cast throws otherwise.
		DominoEvent netEvent = (DominoEvent)data;

		bool isCurrentLogin = false;

		// Only events that carry a logic sequence are checked; a true result means the event is
		// stale and dropped. Id 2 is checked but has no handler below, and id 16 is handled
		// without a check.
		switch (netEvent.Id)
		{
		case 14:
			isCurrentLogin = CheckLogicSeqAndRevert(netEvent.addChips.logicSeq);
			break;
		case 7:
			isCurrentLogin = CheckLogicSeqAndRevert(netEvent.gameStart.logicSeq);
			break;
		case 1:
			isCurrentLogin = CheckLogicSeqAndRevert(netEvent.sendHandCard.logicSeq);
			break;
		case 2:
			isCurrentLogin = CheckLogicSeqAndRevert(netEvent.sendPublicCards.logicSeq);
			break;
		case 3:
			isCurrentLogin = CheckLogicSeqAndRevert(netEvent.noticeBet.logicSeq);
			break;
		case 4:
			isCurrentLogin = CheckLogicSeqAndRevert(netEvent.sendBet.logicSeq);
			break;
		case 5:
			isCurrentLogin = CheckLogicSeqAndRevert(netEvent.compCardsRes.logicSeq);
			break;
		case 12:
			isCurrentLogin = CheckLogicSeqAndRevert(netEvent.potList.logicSeq);
			break;
		}

		if (isCurrentLogin)
		{
			return ;
		}

		switch (netEvent.Id)
		{
		case 14:
			ProcessAddChips(netEvent.addChips);
			break;
		case 7:
			OnGameStart(netEvent.gameStart);
			break;
		case 1:
			HandleDealHandCards(netEvent.sendHandCard);
			break;
		case 3:
			ProcessNoticeBet(netEvent.noticeBet);
			break;
		case 4:
			ProcessSendBet(netEvent.sendBet, true);
			break;
		case 5:
			OnCompCardsResult(netEvent.compCardsRes);
			break;
		case 12:
			OnUpdatePotList(netEvent.potList);
			break;
		case 16:
			OnShowLastCard(netEvent.lastCard);
			break;
		}
	}

	private void OnReservedEvent(int eventId, int value)
	{
	}

	private void OnTakeCoinClicked()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
		long coin = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().coin;
		ClientProto.SC_CMD_ROOM_ENTER_body enterRoomData = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
		// Room limits are parsed from the room's JSON before the seat test, and an unseated user
		// gets no page.
		DominoProto.FixRoomTexasInfo fixRoomInfo = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(enterRoomData.roomInfo.fixRoomPrivate);
		int myChair = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
		if (myChair < 0) {
			return;
		}
		long currentChip = mGamePlayerList[myChair].GetCurrentChipValue();
		GameObject pageObj = PageManager.OpenPage(PageManager.TakeCoinPageAltPath(), false);
		if (pageObj != null) {
			UITakeCoinPage takeCoinPage = pageObj.GetComponent<UITakeCoinPage>();
			if (takeCoinPage != null) {
				// Passes wallet coins, the room's minimum and maximum, game and room ids and the
				// current table chips, with 2 and -1 as given.
				takeCoinPage.ShowTakeCoinInfo(coin, fixRoomInfo.minGold, fixRoomInfo.maxGold, enterRoomData.gameid, mRoomID, 2, -1, false, currentChip);
			}
		}
	}

	public int GetSmallBlind() {
		return mSmallBlind;
	}

	public Text GetFreeAllinChipText(bool activate = false)
	{
		// Scans for the first inactive all-in root and returns null when all are active.
		for (int i = 0; i < mGame5AllinChipsRoot.Length; i++) {
			if (!mGame5AllinChipsRoot[i].activeSelf) {
				// Without activation, the text before the first free slot is returned: roots 0 and
				// 1 active with root 2 free returns text 1, and a free root 0 returns text 0.
				if (!activate) {
					if (i == 0) {
						i++;
					}
					return mGame5AllinChipsText[i - 1];
				}
				// With activation the free root is counted, switched on with all chip images
				// hidden, and flattened to zero height before its text is returned.
				mCurChipsCount++;
				mGame5AllinChipsRoot[i].SetActive(true);
				mGame5AllinChipsRoot[i].transform.Find("Chips").GetComponent<Image>().sprite = mChipsImage[0];
				mGame5AllinChipsRoot[i].transform.Find("Chips").gameObject.SetActive(false);
				mGame5AllinChipsRoot[i].transform.Find("Chips (1)").gameObject.SetActive(false);
				mGame5AllinChipsRoot[i].transform.Find("Chips (2)").gameObject.SetActive(false);
				mGame5AllinChipsRoot[i].transform.Find("Chips (3)").gameObject.SetActive(false);
				mGame5AllinChipsRoot[i].transform.Find("Chips (4)").gameObject.SetActive(false);
				mGame5AllinChipsRoot[i].transform.Find("Chips (5)").gameObject.SetActive(false);
				mGame5AllinChipsRoot[i].transform.Find("Chips (6)").gameObject.SetActive(false);
				mGame5AllinChipsRoot[i].transform.Find("Chips (7)").gameObject.SetActive(false);
				mGame5AllinChipsRoot[i].GetComponent<RectTransform>().localScale = new Vector3(1f, 0f, 1f);
				return mGame5AllinChipsText[i];
			}
		}
		return null;
	}
}
