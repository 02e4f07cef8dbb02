/*
 * Drives the 3D table view of a card game: seat cards, seat info panels, each seat's own and sent
 * chip piles, the pool piles, the fake cards in the middle and the D marker. Init or
 * SetupTableLayout must run first. They choose the visible scene slots from
 * RootForPointGame.mSetOpenSet and pack them into arrays indexed by local seat. Per-seat calls
 * then convert their chair id through MapChairId and return silently when it is out of range. Chip
 * moves are chained through callbacks between a seat's own pile, its sent pile and the pool piles.
 * Cards waiting in the middle get slots from the shared _midCardIndexLst, reserved on first
 * request and released when a seat's cards leave the middle.
 */
using ClientProto;
using DominoProto;
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace PointGame
{
    internal sealed class Point3DController : MonoBehaviour
    {
        /// <summary>
        /// m_CardItems, m_PlayerInfoItems, m_PlayerChipsItems and m_SendChipsItems are read with
        /// the same scene slot index i in Init and SetupTableLayout, so the other three must be at
        /// least as long as m_CardItems and in the same slot order.
        /// </summary>
        [SerializeField]
        private Point3DCard[] m_CardItems;
        [SerializeField]
        private Transform m_MidCardTF;
        [SerializeField]
        private Point3DChips[] m_PlayerChipsItems;
        [SerializeField]
        private Point3DChips[] m_SendChipsItems;
        /// <summary>
        /// Pool piles are addressed by pool index; ApplyPoolChip and PayPoolChips accept only 0, 1
        /// and 2.
        /// </summary>
        [SerializeField]
        private Point3DChips[] m_PoolChipsItems;
        [Header("Chair")]
        [SerializeField]
        private Point3DPlayerInfo[] m_PlayerInfoItems;
        [Header("Card")]
        [SerializeField]
        private Mesh[] m_CardMesh = new Mesh[1];
        [Header("Chips")]
        [SerializeField]
        private Mesh[] m_ChipsMesh = new Mesh[1];
        [Header("Text In Table")]
        [SerializeField]
        private TextMesh m_TableChipPoolCountText;
        [Header("D in table")]
        [SerializeField]
        private GameObject m_DGo;
        /// <summary>
        /// Only the first _tableMaxCapacity * 4 entries are used; _curFakeCardInMidShowCount
        /// records how many of them count as shown.
        /// </summary>
        [SerializeField]
        private GameObject[] m_FakeCardInMid;
        [Header("Card point in table")]
        [SerializeField]
        private Material m_RedMaterial;
        [SerializeField]
        private Material m_GreenMaterial;

        /// <summary>
        /// _playerCardByChairId, _playerInfo and _playerChips are sized to _tableMaxCapacity and
        /// filled in the same order, so one local seat index addresses the same seat in all three.
        /// </summary>
        private Point3DCard[] _playerCardByChairId;
        /// <summary>
        /// Stored in an array of structs, so writes through _playerChips[index].Field change the
        /// stored element; copying an element into a local and writing to the copy would leave the
        /// array unchanged.
        /// </summary>
        private struct PlayerChipPair
        {
            internal Point3DChips PlayerChips;
            internal Point3DChips SendChips;
            internal void Init(Point3DController t)
            {
                PlayerChips.Init(t);
                SendChips.Init(t);
            }
        }
        private PlayerChipPair[] _playerChips;
        private Point3DChips[] _tableChips;
        private Point3DPlayerInfo[] _playerInfo;
        /// <summary>
        /// 当前显示的面牌数量
        /// </summary>
        private int _curFakeCardInMidShowCount;
        /// <summary>
        /// 最大的面牌数量
        /// </summary>
        private int _curFakeCardInMidMaxCount;
        /// <summary>
        /// Holds the local (mapped) seat index where MoveDToSeat last placed the D marker.
        /// </summary>
        private int _curDIndex;
        private int _tableMaxCapacity;
        /// <summary>
        /// 扑克索引转本地索引
        /// </summary>
        private int[] _chair2ItemMap;

        /// <summary>
        /// A seat's position in this list is its slot in the middle pile; removing an entry moves
        /// every later seat down one slot, e.g. [2,0,3] minus 0 gives [2,3] and seat 3 moves from
        /// slot 2 to slot 1.
        /// </summary>
        private List<int> _midCardIndexLst = new List<int>();

        /// <summary>
        /// Dealing delay step: with 4 seats DealCards starts seats at 0, 0.25, 0.5 and 0.75 and
        /// spaces each seat's cards by 0.25 * 4 = 1.0.
        /// </summary>
        private float _CARD_INTERVALS_ = 0.25f;

        /// <summary>
        /// 筹码拥有的价值
        /// </summary>
        internal long[] _CHIPS_FIXED_VALUE_ = new long[]
        {
            1, 2, 5, 10, 20, 50, 100, 200, 500,
            1000, 2000, 5000, 10000, 20000, 50000,
            100000, 200000, 500000, 1000000, 2000000, 5000000,
            10000000, 20000000, 50000000, 100000000, 200000000, 500000000,
            1000000000, 2000000000, 5000000000, 10000000000, 20000000000, 50000000000
        };

        /// <summary>
        /// 筹码的切面值 10w、1亿、1千亿
        /// </summary>
        internal long[] _CHIPS_HEAP_CLIP_ = new long[]
        {
            100000, 100000000, 100000000000
        };

        /// <summary>
        /// d飞到当前玩家位置的移动动画tween
        /// </summary>
        private Tweener _dFlyTw;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="maxCapacity"></param>
        internal void Init(int maxCapacity)
        {
            // Out-of-range capacities leave the controller untouched; the capacity is also the
            // first index into mSetOpenSet.
            if (maxCapacity < 0 || maxCapacity > 7)
            {
                return;
            }
            if (m_CardItems == null)
            {
                return;
            }
            // _playerChips is null only until the first successful Init, so later calls return
            // here; SetupTableLayout rebuilds the layout without this guard.
            if (_playerChips != null)
            {
                return;
            }
            Debug.Log("-----------------init now-------------" + maxCapacity + " " + Time.time);
            _tableMaxCapacity = maxCapacity;
            // init mid card effect card.
            _curFakeCardInMidMaxCount = _tableMaxCapacity * 4;
            for (int i = _curFakeCardInMidMaxCount; i < m_FakeCardInMid.Length; i++)
            {
                m_FakeCardInMid[i].SetActive(false);
            }
            _playerInfo = new Point3DPlayerInfo[_tableMaxCapacity];
            _playerCardByChairId = new Point3DCard[_tableMaxCapacity];
            _chair2ItemMap = new int[_tableMaxCapacity];
            _playerChips = new PlayerChipPair[_tableMaxCapacity];
            // index is the next free local seat. Slots whose open-set entry is 1 are packed into
            // local seats 0, 1, 2… in scene order, and the chair map starts as the identity.
            int index = 0;
            int isShow = 0;
            for (int i = 0; i < m_CardItems.Length; i++)
            {
                isShow = RootForPointGame.mSetOpenSet[maxCapacity, i];
                if (isShow == 1)
                {
                    _playerCardByChairId[index] = m_CardItems[i];
                    _playerCardByChairId[index].Init(index, this);
                    _playerCardByChairId[index].ActivateObject();
                    _chair2ItemMap[index] = index;
                    _playerInfo[index] = m_PlayerInfoItems[i];
                    _playerChips[index].PlayerChips = m_PlayerChipsItems[i];
                    _playerChips[index].SendChips = m_SendChipsItems[i];
                    _playerChips[index].Init(this);
                    index++;
                }
                else
                {
                    m_CardItems[i].HideObject();
                    m_PlayerInfoItems[i].HideSeatFully();
                    m_PlayerChipsItems[i].HideChipsView();
                    m_SendChipsItems[i].HideChipsView();
                }
            }
            // Pool piles are set up only here and not in SetupTableLayout, so CleanPlayerChips and
            // the pool methods depend on Init having run.
            _tableChips = new Point3DChips[m_PoolChipsItems.Length];
            for (int i = 0; i < m_PoolChipsItems.Length; i++)
            {
                _tableChips[i] = m_PoolChipsItems[i];
                _tableChips[i].Init(this);
            }
            // The first call fills _midCardIndexLst in local order 0..n-1 and sends every seat's
            // cards to its slot in the middle.
            RefreshCardPositions(false);
        }
        /// <summary>
        /// 扑克索引转本地索引
        /// </summary>
        /// <param name="chairId"></param>
        /// <returns></returns>
        private bool MapChairId(ref int chairId)
        {
            // Before Init, _tableMaxCapacity is 0, so every id is rejected. On success chairId is
            // overwritten with the local index, which is why SeatJoin and InitSeatCards copy the
            // raw id first.
            if (chairId < 0 || chairId >= _tableMaxCapacity)
            {
                return false;
            }
            chairId = _chair2ItemMap[chairId];
            return true;
        }
        /// <summary>
        /// Splits value into up to three heaps bounded by _CHIPS_HEAP_CLIP_, then each heap
        /// greedily into face values. clipsValue gets the heap amounts and meshArray one mesh array
        /// per heap, and the total mesh count is returned. Example: 250003 gives heaps [50003,
        /// 200000, 0]; heap 0 becomes 50000+2+1 and heap 1 becomes 200000, so 4 meshes are
        /// returned. Values of 0 or less return empty arrays.
        /// </summary>
        internal int SplitChipsIntoHeapsMeshes(long value, out long[] clipsValue, out Mesh[][] meshArray)
        {
            if (value <= 0)
            {
                clipsValue = new long[0];
                meshArray = new Mesh[0][];
                return 0;
            }
            clipsValue = new long[_CHIPS_HEAP_CLIP_.Length];
            meshArray = null;
            int avalibleArrayLength = -1;
            long tmp = value;
            for (int i = 0; i < _CHIPS_HEAP_CLIP_.Length; i++)
            {
                if (tmp > 0)
                {
                    // Heap i takes the value modulo its cut. A zero remainder means an exact
                    // multiple, so the heap takes a full cut instead and does not extend the
                    // available length; e.g. 300000 gives heap 0 = 100000 and leaves 200000 for
                    // heap 1.
                    clipsValue[i] = tmp % _CHIPS_HEAP_CLIP_[i];
                    if (clipsValue[i] <= 0)
                    {
                        clipsValue[i] = _CHIPS_HEAP_CLIP_[i];
                    }
                    else
                    {
                        // avalibleArrayLength ends as one past the last heap that got a nonzero
                        // remainder, and meshArray is sized to it.
                        avalibleArrayLength = i + 1;
                    }
                }
                else
                {
                    break;
                }
                // Once tmp reaches 0 the loop breaks, so unused trailing heaps keep value 0 and
                // are skipped by the mesh loop.
                tmp -= clipsValue[i];
            }
            // If no heap got a nonzero remainder, an error is logged and the method returns empty
            // arrays and 0.
            if (avalibleArrayLength == -1)
            {
                Debug.LogError("error at calc heap array: " + value);
                clipsValue = new long[0];
                meshArray = new Mesh[0][];
                return 0;
            }
            meshArray = new Mesh[avalibleArrayLength][];
            int idx = 0;
            long lefVal = 0;
            int totalMeshCnt = 0;
            List<Mesh> meshTmp = new List<Mesh>();
            for (int i = 0; i < clipsValue.Length; i++)
            {
                idx = 0;
                lefVal = clipsValue[i];
                for (int j = 0; j < _CHIPS_FIXED_VALUE_.Length; j++)
                {
                    // Only face values below the heap's cut and at or below the heap's remaining
                    // value are counted.
                    if (_CHIPS_HEAP_CLIP_[i] > _CHIPS_FIXED_VALUE_[j] && lefVal >= _CHIPS_FIXED_VALUE_[j])
                    {
                        idx++;
                    }
                    else
                    {
                        break;
                    }
                }
                // idx counts usable face values from the smallest; 0 means the heap is below 1 and
                // has no chips. Decrementing turns the count into the index of the largest usable
                // face value.
                if (idx == 0)
                {
                    continue;
                }
                if (idx > 0)
                {
                    idx--;
                }
                meshTmp.Clear();
                // Greedy loop: j moves down only when the face value no longer fits, so a value
                // can repeat; 100000 in heap 0 becomes 50000 twice. It ends when j drops below 0,
                // which happens once the remainder is 0.
                for (int j = idx; j >= 0;)
                {
                    if (lefVal >= _CHIPS_FIXED_VALUE_[j])
                    {
                        lefVal -= _CHIPS_FIXED_VALUE_[j];
                        meshTmp.Add(m_ChipsMesh[j]);
                        totalMeshCnt++;
                    }
                    else
                    {
                        j--;
                    }
                }
                // Meshes are stored largest face value first.
                meshArray[i] = meshTmp.ToArray();
            }
            return totalMeshCnt;
        }
        /// <summary>
        /// 初始化（从game scene过来显示的界面）
        /// </summary>
        /// <param name="maxCapacity"></param>
        internal void SetupTableLayout(int maxCapacity)
        {
            if (maxCapacity < 0 || maxCapacity > 7)
            {
                return;
            }
            if (m_CardItems == null)
            {
                return;
            }
            // There is no run-once guard, so each call rebuilds the arrays and resets the chair
            // map to the identity, dropping any ShiftChairMap rotation. Unlike Init it also shows
            // seats and chip panels and calls SetIndex, but it leaves the fake cards and pool
            // piles alone.
            _tableMaxCapacity = maxCapacity;
            _playerInfo = new Point3DPlayerInfo[_tableMaxCapacity];
            _playerCardByChairId = new Point3DCard[_tableMaxCapacity];
            _chair2ItemMap = new int[_tableMaxCapacity];
            _playerChips = new PlayerChipPair[_tableMaxCapacity];
            int index = 0;
            int isShow = 0;
            for (int i = 0; i < m_CardItems.Length; i++)
            {
                isShow = RootForPointGame.mSetOpenSet[maxCapacity, i];
                if (isShow == 1)
                {
                    _playerCardByChairId[index] = m_CardItems[i];
                    _playerCardByChairId[index].Init(index, this);
                    _playerCardByChairId[index].SetIndex(index);
                    _playerCardByChairId[index].ActivateObject();
                    _chair2ItemMap[index] = index;
                    _playerInfo[index] = m_PlayerInfoItems[i];
                    _playerInfo[index].ShowSeat();
                    _playerChips[index].PlayerChips = m_PlayerChipsItems[i];
                    _playerChips[index].PlayerChips.ShowChipsPanel();
                    _playerChips[index].SendChips = m_SendChipsItems[i];
                    _playerChips[index].SendChips.ShowChipsPanel();
                    _playerChips[index].Init(this);
                    index++;
                }
                else
                {
                    m_CardItems[i].HideObject();
                    m_PlayerInfoItems[i].HideSeatFully();
                    m_PlayerChipsItems[i].HideChipsView();
                    m_SendChipsItems[i].HideChipsView();
                }
            }
            RefreshCardPositions(false);
        }

        /// <summary>
        /// clear user chip and table chip
        /// </summary>
        private void CleanPlayerChips()
        {
            // Only StopFlying is called here; ResetChipsAndSend adds the reset of the sent piles.
            for (int i = 0; i < _tableChips.Length; i++)
            {
                _tableChips[i].StopFlying();
            }
            for (int i = 0; i < _playerChips.Length; i++)
            {
                HideChipsPlayerChips(i);
            }
        }

        internal void ShowPlayerCard(int chairId, bool isShow = false)
        {
            if (!MapChairId(ref chairId))
            {
                // user not exit.
                return;
            }
            // A seat's first request reserves the next free slot in the middle.
            int midIdx = GetinMidCardItemIndex(chairId);
            _playerCardByChairId[chairId].FlyCardsToPoint(midIdx, m_MidCardTF.position, isShow);
            // The seat's black mask is turned on with its cards; ResetTable turns every mask off
            // again.
            _playerInfo[chairId].SetBlackMaskActive(true);
        }

        internal void ShowAllFakeCards()
        {
            // init fake card.
            for (int i = 0; i < _curFakeCardInMidMaxCount; i++)
            {
                m_FakeCardInMid[i].SetActive(true);
            }
            RefreshCardPositions(false);
        }

        /// <summary>
        /// 更新玩家的资料
        /// </summary>
        internal void ApplyStateToAllSeats(PlayerMode api)
        {
            // Loops over local seats only, so hidden scene slots are not updated.
            for (int i = 0; i < _playerInfo.Length; i++)
            {
                _playerInfo[i].ApplyPlayerMode(api);
            }
        }

        internal void UpdatePlayerInfoValues(int chairID, int first, int second)
        {
            if (!MapChairId(ref chairID))
            {
                // user not exit.
                return;
            }
            _playerInfo[chairID].StartHeadCountdown(first, second);
        }

        /// <param name="needClean"></param>
        internal void ResetTable(bool needClean = true)
        {
            if (needClean)
            {
                // RefreshCardPositions(false) sends every seat's cards back to their slots in the
                // middle.
                RefreshCardPositions(false);
            }
            ResetChipsAndSend();
            for (int i = 0; i < _playerInfo.Length; i++)
            {
                _playerInfo[i].SetBlackMaskActive(false);
            }
        }

        /// <summary>
        /// 隐藏玩家的筹码
        /// </summary>
        /// <param name="chairId"></param>
        private void HideChipsPlayerChips(int chairId)
        {
            // No bounds check: callers pass a mapped seat index or a loop index within
            // _playerChips.
            _playerChips[chairId].PlayerChips.StopFlying();
            _playerChips[chairId].SendChips.StopFlying();
        }

        /// <summary>
        /// 清理中间牌局
        /// </summary>
        internal void RemoveFinishedMidCards()
        {
            // A seat's slot is released only when TryCollectCards returns true. Because a release
            // shifts later entries, seats later in the same loop get their already lowered slot
            // index.
            for (int i = 0; i < _playerCardByChairId.Length; i++)
            {
                int midIdx = GetinMidCardItemIndex(i);
                if (_playerCardByChairId[i].TryCollectCards(midIdx, m_MidCardTF.position))
                {
                    ClearMapMidIndex(i);
                }
            }
        }
        private void ClearMapMidIndex(int conIndex)
        {
            // GetinMidCardItemIndex never adds a seat twice, so this frees the seat's only slot.
            if (_midCardIndexLst.Contains(conIndex))
            {
                _midCardIndexLst.Remove(conIndex);
            }
        }

        /// <param name="chairId"></param>
        internal void ClearPlayerInfo(int chairId)
        {
            if (!MapChairId(ref chairId))
            {
                // user not exit.
                return;
            }
            _playerInfo[chairId].HideHeadMask();
        }

        /// <param name="count"></param>
        internal void RevealFakeCards(int count)
        {
            if (m_FakeCardInMid == null)
            {
                return;
            }
            // The shown count grows by count and is capped at the usable maximum; the counter is
            // then set to that capped total.
            int realLen = _curFakeCardInMidShowCount + count;
            if (realLen > _curFakeCardInMidMaxCount)
            {
                realLen = _curFakeCardInMidMaxCount;
            }
            int fromIdx = Mathf.Clamp(_curFakeCardInMidShowCount - 1, 0, _curFakeCardInMidMaxCount);
            for (int i = fromIdx; i < realLen - 1; i++)
            {
                if (i >= _curFakeCardInMidMaxCount || i < 0 || i >= m_FakeCardInMid.Length)
                {
                    break;
                }
                m_FakeCardInMid[i].SetActive(true);
            }
            _curFakeCardInMidShowCount = realLen;
        }

        /// <param name="index"></param>
        internal void MoveDToSeat(int index, bool flyAnim)
        {
            if (!MapChairId(ref index))
            {
                // user not exit.
                return;
            }
            if (m_DGo == null)
            {
                return;
            }
            // Kill(false) stops the running move without firing its OnComplete, so an earlier
            // flight cannot snap the marker back to its old seat after this call.
            if (_dFlyTw != null)
            {
                _dFlyTw.Kill(false);
            }
            Vector3 chairDVector3 = _playerInfo[index].GetSeatPosition();
            if (flyAnim)
            {
                // After the 0.5 s move the marker is placed exactly on the target, and the field
                // is cleared so a later call does not kill a finished tween.
                _dFlyTw = m_DGo.transform.DOMove(chairDVector3, 0.5f).OnComplete(() =>
                {
                    SetDPositionTo(chairDVector3);
                    _dFlyTw = null;
                });
            }
            else
            {
                SetDPositionTo(chairDVector3);
            }
            _curDIndex = index;
        }

        private void Update()
        {
        }
        private void SetDPositionTo(Vector3 chairDVector3)
        {
            if (m_DGo != null)
            {
                m_DGo.transform.position = chairDVector3;
            }
        }

        internal void DealCards(int[] chairIds, int[] obCards, int cardIndex, int cardCount, int skipCount, bool isFast)
        {
            if (chairIds == null)
            {
                return;
            }
            bool isSelfSw = false;
            for (int i = 0; i < chairIds.Length; i++)
            {
                // The raw ids are compared with the lobby's seat before mapping; once a match is
                // found the flag stays true.
                if (!isSelfSw)
                {
                    isSelfSw = (chairIds[i] == LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair());
                }
                // Mapping writes back into the caller's array, and ids of seats that are not
                // present are replaced with local seat 0.
                if (!MapChairId(ref chairIds[i]))
                {
                    // clear user not exit card
                    chairIds[i] = 0;
                }
            }
            int len = chairIds.Length;
            float otherCardFlyDelayTime = 0;
            if (skipCount > 0)
            {
                // Skipped cards are shared per seat and rounded up, e.g. skipCount 5 over 2 seats
                // gives 3 each. Those 3 are sent without the animated flag, and cardIndex and
                // cardCount are moved past them.
                int tmpSubNum = Mathf.CeilToInt(skipCount / (float)chairIds.Length);
                for (int i = 0; i < len; i++)
                {
                    _playerCardByChairId[chairIds[i]].SendCardsToTable(isFast, cardIndex, tmpSubNum, false, 0f, 0f, false, false);
                }
                cardIndex += tmpSubNum;
                cardCount -= tmpSubNum;
            }
            if (cardCount > 0)
            {
                float cardInterval = _CARD_INTERVALS_ * chairIds.Length;
                for (int i = 0; i < chairIds.Length; i++)
                {
                    otherCardFlyDelayTime = _CARD_INTERVALS_ * i;
                    // The last flag is set only for the seat backed by the first scene card slot,
                    // and only when obCards is non-empty.
                    _playerCardByChairId[chairIds[i]].SendCardsToTable(isFast, cardIndex, cardCount, true, otherCardFlyDelayTime, cardInterval, (_playerCardByChairId[chairIds[i]] == m_CardItems[0] && obCards != null && obCards.Length > 0), isSelfSw);
                }
            }
            // Seats that were dealt cards give up their slots in the middle.
            for (int i = 0; i < chairIds.Length; i++)
            {
                ClearMapMidIndex(chairIds[i]);
            }
            if (obCards != null)
            {
                // The first scene card slot receives obCards for ShuffleHandCards whenever the
                // array is non-null.
                m_CardItems[0].ShuffleHandCards(obCards);
            }
        }

        internal void ApplyChipActionFromState(BetActionType bet, int chairId, long chips)
        {
            ApplyChipAction(BetStateConvert(bet), chairId, chips);
        }

        internal void ApplyChipAction(BlindAction action, int chairId, long chips)
        {
            if (!MapChairId(ref chairId))
            {
                // user not exit.
                return;
            }
            // Running flights on both of the seat's piles are stopped before the sent pile is set
            // to the new action and amount.
            HideChipsPlayerChips(chairId);
            _playerChips[chairId].SendChips.SetChipsWithAction(action, chips);
        }

        internal void ResetChipsAndSend()
        {
            // Flights are stopped first, then every sent pile is reset.
            CleanPlayerChips();
            for (int i = 0; i < _playerChips.Length; i++)
            {
                _playerChips[i].SendChips.ResetChips();
            }
        }

        internal void RefreshAllPlayerInfo()
        {
            // Loops over all scene slots, hidden ones included, unlike the other loops over local
            // seats.
            for (int i = 0; i < m_PlayerInfoItems.Length; i++)
            {
                m_PlayerInfoItems[i].ShowResultPanel();
            }
        }

        internal void SetSeatStatus(int chairId, DominoProto.ChairStatus status)
        {
            if (!MapChairId(ref chairId))
            {
                // user not exit.
                return;
            }
            _playerInfo[chairId].ApplyChairStatus(status);
        }

        internal void ClearAllSeatChips()
        {
            // _tableMaxCapacity equals the length of _playerChips, which both layout methods set.
            for (int i = 0; i < _tableMaxCapacity; i++)
            {
                _playerChips[i].PlayerChips.ResetChips();
                _playerChips[i].SendChips.ResetChips();
            }
        }

        internal void SendShowLastCardRequest()
        {
            // An empty request object is serialized with JsonUtility and sent as the payload with
            // the game id and sub-command 16.
            string tmpVal = JsonUtility.ToJson(new DominoProto.CS_SUBS_SHOW_LAST_CARD());
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, RootForPointGame.Instance().mGameID, 16, tmpVal);
        }

        internal void SeatJoin(int conChairId, long newJetton)
        {
            int realConChairId = conChairId;
            // ApplyChipAction maps the id itself, so it gets the raw id; it runs before the
            // existence check here and returns on its own for unknown chairs.
            ApplyChipAction(BlindAction.NONE, conChairId, newJetton);
            if (!MapChairId(ref conChairId))
            {
                // user not exit.
                return;
            }
            _playerCardByChairId[conChairId].FlyCardsToPoint(GetinMidCardItemIndex(conChairId), m_MidCardTF.position, false);
            _playerChips[conChairId].PlayerChips.ResetChips();
            // The seat panel is initialized with the raw, unmapped chair id.
            _playerInfo[conChairId].Init(realConChairId);
            _playerInfo[conChairId].ResetPlayerInfo();
        }

        private BlindAction BetStateConvert(BetActionType bet)
        {
            // Any value not listed below falls back to BIG_BLIND.
            BlindAction tmpBetState = BlindAction.BIG_BLIND;
            switch (bet)
            {
                // All-in, bet and raise are all shown as the same RIASE action.
                case BetActionType.enTPBetState_ALLIN:
                case BetActionType.enTPBetState_BET:
                case BetActionType.enTPBetState_RAISE:
                    tmpBetState = BlindAction.RIASE;
                    break;
                case BetActionType.enTPBetState_BIGBLIND:
                    tmpBetState = BlindAction.BIG_BLIND;
                    break;
                case BetActionType.enTPBetState_SMALLBLIND:
                    tmpBetState = BlindAction.MIN_BLIND;
                    break;
                case BetActionType.enTPBetState_CHECK:
                    tmpBetState = BlindAction.CHECK;
                    break;
                case BetActionType.enTPBetState_CALL:
                    tmpBetState = BlindAction.CALL;
                    break;
                case BetActionType.enTPBetState_FOLD:
                    tmpBetState = BlindAction.FOLD;
                    break;
                default:
                    break;
            }
            return tmpBetState;
        }

        /// <summary>
        /// 筹码添加（给玩家筹码添加筹码变量）
        /// </summary>
        /// <param name="bet"></param>
        /// <param name="conChairId"></param>
        /// <param name="totalValue"></param>
        /// <param name="betValue"></param>
        /// <param name="isFast"></param>
        internal void ApplyBetFromState(BetActionType bet, int conChairId, long totalValue, long betValue, bool isFast)
        {
            if (!MapChairId(ref conChairId))
            {
                // user not exit.
                return;
            }
            HideChipsPlayerChips(conChairId);
            if (betValue > 0)
            {
                // A positive bet flies the seat's chips toward the three heap positions of its
                // sent pile. On arrival the seat text shows totalValue and betValue is added to
                // the sent pile without animation. The lambda captures the already mapped seat
                // index.
                _playerChips[conChairId].PlayerChips.FlyChipsAway(totalValue, isFast, _playerChips[conChairId].SendChips.GetChipPositions(_CHIPS_HEAP_CLIP_.Length), (value) =>
                {
                    _playerInfo[conChairId].SetChipText(totalValue);
                    _playerChips[conChairId].SendChips.AddChipsQuiet(betValue);
                });
            }
            else
            {
                // With no positive bet nothing flies: the sent pile shows the converted action
                // directly.
                _playerChips[conChairId].SendChips.SetChipsWithAction(BetStateConvert(bet), betValue);
                _playerInfo[conChairId].SetChipText(totalValue);
            }
        }

        internal void HideFakeCards(int count)
        {
            if (m_FakeCardInMid == null)
            {
                return;
            }
            // The shown count drops by count with a floor of 0, and cards are deactivated from the
            // top down to the new count.
            int realLen = _curFakeCardInMidShowCount - count;
            if (realLen < 0)
            {
                realLen = 0;
            }
            for (int i = _curFakeCardInMidShowCount - 1; i >= realLen; i--)
            {
                if (i >= _curFakeCardInMidMaxCount || i < 0 || i >= m_FakeCardInMid.Length)
                {
                    break;
                }
                m_FakeCardInMid[i].SetActive(false);
            }
            _curFakeCardInMidShowCount = realLen;
        }

        internal void ClearFakeCardsAndCards()
        {
            // Passing the maximum hides every shown fake card; each seat then gets StartXipai.
            HideFakeCards(_curFakeCardInMidMaxCount);
            for (int i = 0; i < _playerCardByChairId.Length; i++)
            {
                _playerCardByChairId[i].StartXipai();
            }
        }

        internal Mesh GetCardMeshForValue(int cardId)
        {
            int meshIdx = 0;
            // With t = cardId / 10 and u = cardId % 10 the index is (7 + 6 + … for t terms) + u -
            // t; e.g. 23 gives 7 + 6 + 3 - 2 = 14, and 5 gives 5.
            int cardId10 = cardId / 10;
            for (int i = 0; i < cardId10; i++)
            {
                meshIdx += 7 - i;
            }
            meshIdx += cardId % 10 - cardId10;
            // Clamped to the mesh array so ids outside the expected range still pick a mesh.
            meshIdx = Mathf.Clamp(meshIdx, 0, m_CardMesh.Length - 1);
            return m_CardMesh[meshIdx];
        }

        internal Material GetMaterialByValue(int point)
        {
            // Only a point of 9 gets the red material; every other value gets green.
            if (point == 9)
            {
                return m_RedMaterial;
            }
            return m_GreenMaterial;
        }

        internal void UpdateSeatCards(int chairId, int[] paiArr, bool isFast = false)
        {
            if (!MapChairId(ref chairId))
            {
                // user not exit.
                return;
            }
            // paiArr must be non-null because its Length is read. The whole range of cards is
            // turned over before the hand is set and shown.
            _playerCardByChairId[chairId].TurnCardsOverRange(0, paiArr.Length, false);
            _playerCardByChairId[chairId].SetHandAndShow(paiArr, isFast);
        }

        internal void UpdateSeatHandCards(int chairId, int[] handCards, int count)
        {
            if (!MapChairId(ref chairId))
            {
                // user not exit.
                return;
            }
            _playerCardByChairId[chairId].SetHandCards(handCards, count);
        }

        internal void SetCardState(int chairId, int cardIndex, bool isShow = false, bool isFast = false, bool withAnim = false)
        {
            if (!MapChairId(ref chairId))
            {
                // user not exit.
                return;
            }
            _playerCardByChairId[chairId].ShowFourthCard(cardIndex, isShow, isFast, withAnim);
        }

        internal void ApplyPoolChip(int chairId, long value)
        {
            // chairId is used as a pool index and is not mapped; the same number also selects the
            // seat whose chip flights are stopped.
            if (!IsPoolIndexValid(chairId))
            {
                return;
            }
            HideChipsPlayerChips(chairId);
            _tableChips[chairId].SetChipsWithAction(BlindAction.NONE, value);
        }

        private bool IsPoolIndexValid(int poolIndex)
        {
            // The bound is the literal 3, not the length of _tableChips.
            if (poolIndex < 0 || poolIndex >= 3)
            {
                return false;
            }
            return true;
        }

        internal void SetPoolCountText(long count)
        {
            if (m_TableChipPoolCountText != null)
            {
                // Commas go at fixed positions from the left, e.g. 12345 becomes "000012345" and
                // then "000,012,345"; this matches thousands grouping only for nine-digit text.
                StringBuilder countText = new StringBuilder(count.ToString().PadLeft(9, '0'));
                countText.Insert(3, ',');
                countText.Insert(7, ',');
                m_TableChipPoolCountText.text = countText.ToString();
            }
        }

        internal void PayPoolChips(int poolIndex, long amount, bool isFast, Action onDone)
        {
            if (!IsPoolIndexValid(poolIndex))
            {
                return;
            }
            CleanPlayerChips();
            // settled is captured by every seat's callback, so the amount is added and onDone
            // called once, on the first callback that reports done. With no seats the callback
            // never runs and onDone is never called.
            bool settled = false;
            for (int i = 0; i < _playerChips.Length; i++)
            {
                // Every seat's sent pile flies to the three heap positions of the chosen pool
                // pile.
                _playerChips[i].SendChips.CollectChips(isFast, _tableChips[poolIndex].GetChipPositions(_CHIPS_HEAP_CLIP_.Length), (isDone) =>
                {
                    if (isDone && !settled)
                    {
                        _tableChips[poolIndex].AddChipsQuiet(amount);
                        settled = true;
                        if (onDone != null)
                        {
                            onDone();
                        }
                    }
                });
            }
        }

        internal void DistributeWinnings(int chairId, long potValue, long chips, long extra, bool isFast)
        {
            if (!MapChairId(ref chairId))
            {
                // user not exit.
                return;
            }
            // Flights are stopped and sent piles reset before the pool piles fly to the winner's
            // pile.
            ResetChipsAndSend();
            bool settled = false;
            for (int i = 0; i < _tableChips.Length; i++)
            {
                // This callback runs once per pool pile; only the first run adds the chips and
                // resets the pool text.
                _tableChips[i].CollectChips(isFast, _playerChips[chairId].PlayerChips.GetChipPositions(_CHIPS_HEAP_CLIP_.Length), (isDone) =>
                {
                    if (settled)
                    {
                        return;
                    }
                    settled = true;
                    _playerChips[chairId].PlayerChips.AddChipsQuiet(chips);
                    _playerInfo[chairId].SetChipBreakdown(chips, potValue, extra);
                    SetPoolCountText(0);
                });
            }
        }

        internal void SetSeatJetton(int chairId, long jetton)
        {
            if (!MapChairId(ref chairId))
            {
                // user not exit.
                return;
            }
            // Flights are stopped before the pile is reset and set to the jetton, and the seat
            // text shows the same amount.
            HideChipsPlayerChips(chairId);
            _playerChips[chairId].PlayerChips.ResetChips();
            _playerChips[chairId].PlayerChips.SetChipsWithAction(BlindAction.NONE, jetton);
            _playerInfo[chairId].SetChipText(jetton);
        }

        internal void SyncSeatFromMember(RoomMember member)
        {
            if (member == null)
            {
                return;
            }
            // The member's chair is mapped to a local seat; unknown chairs are ignored.
            int chairId = member.chair;
            if (!MapChairId(ref chairId))
            {
                // user not exit.
                return;
            }
            HideChipsPlayerChips(chairId);
            _playerChips[chairId].PlayerChips.ResetChips();
            _playerChips[chairId].PlayerChips.SetChipsWithAction(BlindAction.NONE, member.jetton);
            _playerInfo[chairId].ApplyRoomMember(member);
        }

        internal void ShiftChairMap(int startChair)
        {
            int index = 0;
            // Rotates the map so chair 0 points at startChair; e.g. startChair 2 with capacity 5
            // gives [2,3,4,0,1], so MapChairId turns 0 into 2 and 3 into 0. Seats already in
            // _midCardIndexLst keep their recorded indices.
            for (int i = startChair; i < _tableMaxCapacity; i++)
            {
                _chair2ItemMap[index] = i;
                index++;
            }
            for (int i = 0; i < startChair; i++)
            {
                _chair2ItemMap[index] = i;
                index++;
            }
            // The resulting map is logged as values joined by " - ".
            string mapLog = string.Empty;
            for (int i = 0; i < _chair2ItemMap.Length; i++)
            {
                mapLog = mapLog + _chair2ItemMap[i].ToString() + " - ";
            }
            Debug.Log(mapLog);
        }

        private int GetinMidCardItemIndex(int chairId)
        {
            // Returns the seat's existing slot, or appends the seat and returns the new last slot.
            int idx = _midCardIndexLst.IndexOf(chairId);
            if (idx == -1)
            {
                idx = _midCardIndexLst.Count;
                _midCardIndexLst.Add(chairId);
            }
            return idx;
        }

        internal void InitSeatCards(int conChairId)
        {
            // The raw id is kept for the seat panel's Init, because mapping overwrites conChairId.
            int realConChairId = conChairId;
            if (!MapChairId(ref conChairId))
            {
                // user not exit.
                return;
            }
            _playerInfo[conChairId].Init(realConChairId);
            _playerChips[conChairId].PlayerChips.ResetChips();
            _playerChips[conChairId].SendChips.ResetChips();
            int midIdx = GetinMidCardItemIndex(conChairId);
            _playerCardByChairId[conChairId].FlyCardsToPoint(midIdx, m_MidCardTF.position, false);
        }

        internal void SyncSeatFromHistory(DominoProto.hisMemberInfo playerInfo)
        {
            if (playerInfo == null)
            {
                return;
            }
            int chairId = playerInfo.iChairId;
            if (!MapChairId(ref chairId))
            {
                // user not exit.
                return;
            }
            _playerInfo[chairId].ShowHistoryMember(playerInfo);
            // With no hand cards, or betState equal to 1, the cards go to the middle; otherwise
            // the recorded hand is set.
            if (playerInfo.handCards == null || playerInfo.handCards.Length == 0 || playerInfo.betState == 1)
            {
                _playerCardByChairId[chairId].FlyCardsToPoint(GetinMidCardItemIndex(chairId), m_MidCardTF.position, false);
            }
            else
            {
                _playerCardByChairId[chairId].SetHandCards(playerInfo.handCards, playerInfo.handCards.Length);
            }
        }

        internal void RefreshCardPositions(bool withOpenSet)
        {
            // Does nothing before a layout has been built; withOpenSet is passed to every seat's
            // card flight.
            if (_playerCardByChairId != null)
            {
                int midIdx = 0;
                for (int idx = 0; idx < _playerCardByChairId.Length; idx++)
                {
                    midIdx = GetinMidCardItemIndex(idx);
                    _playerCardByChairId[idx].FlyCardsToPoint(midIdx, m_MidCardTF.position, withOpenSet);
                }
            }
        }
    }
}
