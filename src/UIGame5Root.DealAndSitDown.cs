/*
 * Deals cards at the start of a round or restores a re-entered hand, staggering each seat's card
 * animation by a computed step number. It also lends out chip-label slots from a fixed pool and
 * finds the first free open seat. It applies sit-down pushes, merging the member into the
 * room-enter body held by LobbyManager and then refreshing one seat view or the whole layout. The
 * remaining handlers show a player's last card, update the jackpot display and clear playing
 * flags. mGamePlayerList is indexed by chair position throughout, so server chair ids are used
 * directly as list indices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Game5;
using UnityEngine.UI;
using DG.Tweening;
using Spine.Unity;

/// <summary>
/// 游戏界面根节点，这里用于存放全局数据
/// </summary>
public partial class UIGame5Root : MonoBehaviour
{
    /// <summary>
    /// 游戏开局发牌
    /// </summary>
    /// <param name="table">其他玩家手牌信息</param>
    /// <param name="sendTime">发牌需要的时间</param>
    void PlaySendCardAnimation(int[] table,int sendTime,bool isReEnter)
    {
        //计算一张牌需要的时间
        int time = sendTime / 250;
        //发牌的工具
        List<UIGame5SendCardAnimation> dealAnimations = new List<UIGame5SendCardAnimation>();
        //庄家的chairPos
        int dealerPos = 0;
        #region 获得当前的所有玩家列表，并计算时间
        //获得玩家的列表
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            // Finds the first active seat that IsDealerChair2 accepts; dealing starts with the
            // seat after it and wraps round to end on it. If none matches, dealerPos stays 0.
            if (mGamePlayerList[i].IsActivePlaying())
            {
                if (IsDealerChair2(i))
                {
                    dealerPos = i;
                    break;
                }
            }
        }

        var mineChaiId = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();

        var isBeginNew = isBeginState();
        //从当前角色之后开始发牌，先给后面的所有人发
        if (dealerPos + 1 < mGamePlayerList.Count)
        {
            // Seats after dealerPos come first so the deal order goes round the table from the seat
            // after dealerPos.
            for (int i = dealerPos + 1; i < mGamePlayerList.Count; i++)
            {
                if (mGamePlayerList[i].IsActivePlaying())
                {
                    dealAnimations.Add(mGamePlayerList[i].GetSendCardAnimation());
                }
            }
        }
        //从最开始给后面的所有人发牌，知道自己
        for (int i = 0; i < dealerPos + 1; i++)
        {
            if (mGamePlayerList[i].IsActivePlaying())
            {
                dealAnimations.Add(mGamePlayerList[i].GetSendCardAnimation());
            }
        }
        #endregion


        //PVP的情况下，对面在倒计时中也要发牌
        if (time >= dealAnimations.Count * (isReEnter ? 3 : 1))
        {
            // The total number of deal steps is one per seat for a fresh deal and three per seat
            // on re-entry (two hand passes plus the shared-card pass); time is capped at it, so
            // sugNum below is never negative when sendTime is not negative.
            time = dealAnimations.Count * (isReEnter ? 3 : 1);
        }
        //PVP的情况下，若动画播放时间太长，会导致对方未发牌完成，就播放倒计时，所以这里做特殊处理
        int sugNum = dealAnimations.Count * (isReEnter ? 3 : 1) - time;
        // sugNum is how many leading steps do not fit in time and are dropped; startedCount counts
        // every Play call. Example: 4 seats on re-entry with sendTime 2000 gives time 8, total 12
        // and sugNum 4, so the whole first pass is skipped, pass two gets 0..3 and pass three gets
        // 4..7.
        int startedCount = 0;
        //如果是重进的直接全部给手牌
        if (isReEnter)
        {
            int d = 0;
            //首先发手牌1
            int r = 0;
            for (; d < dealAnimations.Count; d++) 
            {
                
                // A seat is played only when its step index is at least sugNum and the
                // UIGame5Player two parents above the animation is neither folded nor out of the
                // hand.
                if (d>= sugNum && dealAnimations[d] != null)
                {
                    if (!dealAnimations[d].transform.parent.parent.GetComponent<UIGame5Player>().GetFoldState())
                    {
                        if (dealAnimations[d].transform.parent.parent.GetComponent<UIGame5Player>().GetIsPlaying())
                        {
                            // r counts only seats actually started, so folded or idle seats leave
                            // no gap in the numbering; the value can be negative, e.g. with sugNum
                            // 2 the first two started seats get -2 and -1.
                            dealAnimations[d].Play(0,r - sugNum);
                            r++;
                            startedCount++;
                        }                        
                    }
                }
            }

            //之后发手牌2
            int d2 = 0;
            int r2 = 0;
            for (; d2 < dealAnimations.Count; d2++) 
            {
                // Second-hand pass: indices are offset by dealAnimations.Count so the skip threshold
                // sugNum is measured across all three passes; a seat is skipped only when its
                // place in the full 3×N sequence falls below sugNum.
                if ((d2+ dealAnimations.Count) >= sugNum && dealAnimations[d2] != null)
                {
                    if (!dealAnimations[d2].transform.parent.parent.GetComponent<UIGame5Player>().GetFoldState())
                    {
                        if (dealAnimations[d2].transform.parent.parent.GetComponent<UIGame5Player>().GetIsPlaying())
                        {
                            // Adding dealAnimations.Count carries the step numbering on from the
                            // first pass, so the second cards follow the first ones in sequence.
                            dealAnimations[d2].Play(1,dealAnimations.Count + r2 - sugNum);
                            r2++;
                            startedCount++;
                        }
                    }
                }
            }

            //最后发公共牌
            int d3 = 0;
            int r3 = 0;
            for (; d3 < dealAnimations.Count; d3++)
            {
                // The third pass sits 2×Count steps into the sequence; it is skipped only when
                // sugNum exceeds that offset plus the index.
                if ((d3 + dealAnimations.Count*2) >=  sugNum && dealAnimations[d3] != null)
                {
                    if (!dealAnimations[d3].transform.parent.parent.GetComponent<UIGame5Player>().GetFoldState())
                    {
                        if (dealAnimations[d3].transform.parent.parent.GetComponent<UIGame5Player>().GetIsPlaying())
                        {
                            dealAnimations[d3].Play(2, dealAnimations.Count*2 + r3- sugNum);
                            r3++;
                            startedCount++;
                        }
                    }
                }
            }
        }
        else
        {
            int d = 0;
            //只发中间的牌
            int r = 0;
            for (; d < dealAnimations.Count; d++)
            {
                // Because time is capped at Count, sugNum is at most Count, so this test passes
                // for every index; only the fold and playing checks filter seats here.
                if ((d + dealAnimations.Count) >= sugNum && dealAnimations[d] != null)
                {                   
                    if (!dealAnimations[d].transform.parent.parent.GetComponent<UIGame5Player>().GetFoldState())
                    {
                        if (dealAnimations[d].transform.parent.parent.GetComponent<UIGame5Player>().GetIsPlaying())
                        {
                            // Card state 3 is set before Play(3, ...) so the single card of a
                            // fresh deal is prepared before it animates.
                            dealAnimations[d].SetCardState(3,true);
                            // Example: 4 seats and sendTime 500 give time 2 and sugNum 2; Count/4
                            // is 1, so the started seats get -1, 0, 1 and 2.
                            dealAnimations[d].Play(3,  dealAnimations.Count/4 + r - sugNum);
                            r++;
                            startedCount++;
                        }
                    }
                }
            }
        }
       
    
        //给总动画时间赋值
        if (!isReEnter)
        {
            // A fresh deal counts down the full table time; re-entry zeroes both counters because
            // the cards are restored rather than timed.
            mCountAllTime = mCountTableTime;
            mCountSubTime = 0;
        }
        else
        {
            mCountAllTime = 0;
            mCountSubTime = 0;
        }

        //播放发牌动画
        UnityEngine.Debug.LogError("=============doGirMove===========");
        ResetGrilAnimation();
        // Records how many card animations were started for the dealer animation, with its run
        // counter reset to zero.
        grilAniDoMost = startedCount;
        grilAniDoTimes = 0;
        var animState = mGrilAni.AnimationState;
        // The dealing animation loops on track 0 at 3.2× speed, and mNowIsFaPaiAni marks it as
        // running.
        animState.TimeScale = 3.2f;
        animState.SetAnimation(0, mGrilFaPaiAniName, true);
        mNowIsFaPaiAni = true;
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_SEND_CARD));
        // The end check is a realtime deadline: time/4 + 0.5 seconds plus mCountTableTime from
        // now, e.g. time 8 gives 2.5 s plus the table time. Re-entry sets it to -1 instead.
        mCheckCardEndTime = time / 4.0f + 0.5f + mCountTableTime + Time.realtimeSinceStartup;


        if (isReEnter)
        {
            mCheckCardEndTime = -1;
        }

        // The chip sequence runs only when table has at least two entries, after the same time/4 +
        // 0.5 delay; its handle is kept in mCheckCardCor.
        if (table != null && table.Length > 1)
        {
            mCheckCardCor = StartCoroutine(RunChipSequence(table, time / 4.0f + 0.5f));
        }
    }

    /// <summary>
    /// 获取空闲的筹码飞行物体
    /// </summary>
    /// <returns></returns>
    public UnityEngine.UI.Text GetChipsText(bool is_to_add=false)
    {
        // Scans the pooled chip roots for the first inactive one; the pool order decides which
        // label is returned.
        for (int i = 0; i < mGame5AllinChipsRoot.Length; i++)
        {
            if (!mGame5AllinChipsRoot[i].activeSelf)
            {
                //0是底池的
                if (!is_to_add)
                {
                    // Without is_to_add nothing is claimed: it returns the label just before the
                    // first free slot, which is the newest taken slot if slots fill in order. When
                    // slot 0 is free, i is bumped so label 0 is returned.
                    if (i ==0)
                    {
                        i++;
                    }
                    return mGame5AllinChipsText[i-1];
                }
                else
                {
                    // With is_to_add the slot is claimed: the count goes up, it is activated, its
                    // first stack gets chip image 0, and all eight stacks start hidden.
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

                    // The root starts flattened to zero height on Y.
                    mGame5AllinChipsRoot[i].GetComponent<RectTransform>().localScale = new Vector3(1, 0, 1);
                    return mGame5AllinChipsText[i];
                }


            }
        }
        // null means every slot in the pool is already active.
        return null;
    }

    /// <summary>
    /// Returns the first open seat no room member sits in, counting only the open seats of the
    /// mMaxPlayer layout row among 9 fixed slots.
    /// </summary>
    private int FindEmptySeat()
    {
        var point = 0;
        ClientProto.SC_CMD_ROOM_ENTER_body data = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        if (data != null)
        {
            //获得玩家座位数组
            int chairNum = data.memberlist.Length;
            int tSelfPos = 0;
            for (int i = 0; i < 9; i++)
            {
                //检测当前位置的状态是否有人，若没人做动画，若有玩家继续查找下一个位置
                if (mSetOpenSet[this.mMaxPlayer, i] == 1)
                {
                    //检测是否是被占用的位置
                    bool isNo = false;
                    //循环新发的玩家的数据
                    for (int j = 0; j < chairNum; j++)
                    {

                        ClientProto.RoomMember member = data.memberlist[j];
                        int chairId = member.chair;
                        //如果确保是新玩家，且位置被占用就设置true
                        if (tSelfPos == chairId)
                        {
                            isNo = true;
                            break;
                        }
                    }
                    //没有被占用的位置，生成角色动画
                    if (!isNo)
                    {
                        // tSelfPos is the index among open seats, not the slot index i. Example:
                        // open slots 0, 2 and 4 with a member in chair 0 return 1.
                        point = tSelfPos;
                        break;
                    }
                    tSelfPos++;
                }
            }
        }

        // 0 is returned both when open seat 0 is free and when there is no room data or no free
        // seat.
        return point;
    }

    /// <summary>
    /// 服务器推送扑克牌返回信息
    /// </summary>
    /// <param name="cards"></param>
    void OnShowLastCard(DominoProto.SC_SUBS_SHOW_LAST_CARD cards)
    {
        print("card fly" + cards.iCharId + " cardPoint "+ cards.card);
        // iCharId is used directly as the index into mGamePlayerList.
        this.mGamePlayerList[cards.iCharId].ShowChipPositionAt(cards.card);
    }

    /// <summary>
    /// 更改角色的坐标事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="argv"></param>
    void HandleSitdownEvent2(int sender, object argv)
    {
        RoomSitdownEvent uI_SIT_DOWN_EVENT = (RoomSitdownEvent)argv;
        int iSelfSeverChairPos = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
        int position = uI_SIT_DOWN_EVENT.chairId;
        // A negative chair means the sit-down failed; the OK button of the message box leaves the
        // room for the lobby.
        if (position < 0)
        {
            GameObject messageBox = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
            if (messageBox != null)
            {
                UIMessageBoxPage messageBoxComponent = messageBox.GetComponent<UIMessageBoxPage>();
                if (messageBoxComponent != null)
                {
                    messageBoxComponent.SetMessageBox(MessageBoxType.enMessageBoxType_OK,
                        LMMonoSingleton<LocManager>.GetInstance().GetText(global::LocKeys2.KEY_GAME5_SITDOWN_FAIL_TITLE),
                        LMMonoSingleton<LocManager>.GetInstance().GetText(global::LocKeys2.KEY_GAME5_SITDOWN_FAIL_CONTENT),
                        ExitRoomToLobby);
                }
            }

            return;
        }

        string sitterName = uI_SIT_DOWN_EVENT.memberInfo.member.name;
        // When the chair is this client's own seat, only the history entry is added and the layout
        // is left untouched.
        if (uI_SIT_DOWN_EVENT.chairId == iSelfSeverChairPos)
        {
            AddSitDownHistory(sitterName);
            return;
        }

        int idx = uI_SIT_DOWN_EVENT.memberInfo.logicSeq;
        // When CheckLogicSeqAndRevert returns true the event is dropped before any history, sound
        // or data change.
        if (CheckLogicSeqAndRevert(idx))
        {
            return;
        }
        UnityEngine.Debug.Log(" ========================== HandleUpdateSitdownEvent ==========================" +
                              uI_SIT_DOWN_EVENT.memberInfo.member.jetton);
        AddSitDownHistory(sitterName);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance()
            .GetSoundName(SoundIds2.DOMINO_PLAYER_SIT));
        ClientProto.RoomMember newJoinMember = uI_SIT_DOWN_EVENT.memberInfo.member;
        ClientProto.SC_CMD_ROOM_ENTER_body roomEnterBodyData = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        ClientProto.RoomMember[] oldMemberList = roomEnterBodyData.memberlist;

        bool isFound = false;
        // Every entry with the same id gets the new ip, chair, ready flag and jetton, with other
        // fields kept; there is no break, so duplicates are all updated.
        for (int i = 0; i < oldMemberList.Length; i++)
        {
            if (oldMemberList[i].id == newJoinMember.id)
            {
                isFound = true;
                oldMemberList[i].ip = newJoinMember.ip;
                oldMemberList[i].chair = newJoinMember.chair;
                oldMemberList[i].bReady = newJoinMember.bReady;
                oldMemberList[i].jetton = newJoinMember.jetton;
            }
        }

        if (!isFound)
        {
            // A new member is appended by copying the list into an array one element longer.
            roomEnterBodyData.memberlist = new ClientProto.RoomMember[oldMemberList.Length + 1];
            for (int i = 0; i < oldMemberList.Length; i++)
            {
                roomEnterBodyData.memberlist[i] = oldMemberList[i];
            }

            roomEnterBodyData.memberlist[oldMemberList.Length] = newJoinMember;
        }

        // A full relayout runs when no seat views exist yet or when the sitter is the logged-in
        // account; otherwise only the one seat at position is filled.
        if (mGamePlayerList.Count < 1)
        {
            LayoutPlayers(LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody());
            if (mIsGameStart)
            {
                ////因为游戏已经开始了，角色列表的状态机也初始化过一次了，这里再次初始化就不会显示出来了（通过等待的Action）
                mGamePlayerList[position].RefreshFoldState();
            }
        }
        else
        {
            ClientProto.AccountBaseInfo self = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo();
            if (self.id==newJoinMember.id)
            {
                LayoutPlayers(LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody());
                if (mIsGameStart)
                {
                    ////因为游戏已经开始了，角色列表的状态机也初始化过一次了，这里再次初始化就不会显示出来了（通过等待的Action）
                    mGamePlayerList[position].RefreshFoldState();
                }
            }
            else
            {
                mGamePlayerList[position].SitPlayerAtChair(newJoinMember, position, mRoomID);
                if (mIsGameStart)
                {
                    ////因为游戏已经开始了，角色列表的状态机也初始化过一次了，这里再次初始化就不会显示出来了（通过等待的Action）
                    mGamePlayerList[position].RefreshFoldState();
                }
            }


        }

        if (position == iSelfSeverChairPos)
        {
            Debug.Log("Waiting for a new game!!");
        }

        // Runs after every accepted sit-down, including full relayouts.
        RefreshChatAndJackpotButtons();
    }

    /// <summary>
    /// 取消所有玩家的游戏中标记
    /// </summary>
    void HideGame4Players()
    {
        for (int i = 0; i < mGame4PlayerArray.Length; i++)
        {
            // Every entry in mGame4PlayerArray has its playing flag cleared.
            mGame4PlayerArray[i].SetIsPlayingFlag(false);
        }
    }

    void HandleJackpotPush2(int command, object data)
    {
        JackpotEvent msg = (JackpotEvent) data;
        ClientProto.SC_CMD_JACKPOT_PUSH p = msg.mRefershType;
        
        long v = p.body.coin;
        // StartJumpTo receives the pushed coin value before mCurJumpValue is set to it.
        StartJumpTo(p.body.coin);
        mCurJumpValue = p.body.coin;
    }
}
