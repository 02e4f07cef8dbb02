/*
 * Holds UIGame17Root's serialized references and round state, and the coroutines that carry a
 * settled spin into the free game, the jackpot or the gamble and then back. Many view scripts and
 * roots come in pairs, and wherever this code uses both, the V one receives the same calls as the
 * other. Most routines wait a GameTiming delay, clear their own Coroutine field and then switch
 * state through OnSwitchGameStatus. Their paths end either in dragon selection or in
 * ReturnToCommonGame. ReturnToCommonGame restores chips, the gamble check and the auto view, and
 * it leaves the room instead of resuming auto when a kick from the server is pending.
 */
using System.Collections;
using Dragons5Proto;
using UnityEngine;
using UnityEngine.UI;

namespace Evrolia
{
    /// <summary>The fields of UIGame17Root and the routines that follow a settled spin (free game, jackpot, gamble).</summary>
    internal sealed partial class UIGame17Root : MonoBehaviour
    {
        [SerializeField] private UIWhirlScp m_WhrilScp;

        [Header("Scripts")]
        [SerializeField] private UIGame17PlayerInfo m_PlayerInfoScp;
        [SerializeField] private UIGame17Text m_GameTextScp;
        [SerializeField] private UIGame17Button m_GameButtonScp;
        [SerializeField] private UIGame17ScrollWhirlScp m_ScrollWhirlScp;
        [SerializeField] private UIGame17SpinButton m_SpinButton;
        [SerializeField] private UIGame17FrameAnimation m_FrameAniScp;
        [SerializeField] private UIGame17Jackpot m_JackpotScp;
        [Space(5)]
        [SerializeField] private UIGame17Button m_GameButtonScpV;
        [SerializeField] private UIGame17ScrollWhirlScp m_ScrollWhirlScpV;
        [SerializeField] private UIGame17SpinButton m_SpinButtonV;
        [SerializeField] private UIGame17FrameAnimation m_FrameAniScpV;
        [SerializeField] private UIGame17Jackpot m_JackpotScpV;

        [Header("Roots")]
        [SerializeField] private GameObject m_MainGameRoot;
        [SerializeField] private GameObject m_CoinAndIngost3DRoot;
        [SerializeField] private GameObject m_JackpotRoot;
        [SerializeField] private GameObject m_FreeGameRoot;
        [SerializeField] private GameObject m_BigBagRoot;
        [SerializeField] private GameObject m_FreeWinRoot;
        [SerializeField] private GameObject m_FreeLianhuaRoot;
        [SerializeField] private GameObject m_FreeMuliteRoot;
        [Space(5)]
        [SerializeField] private GameObject m_MainGameRootV;
        [SerializeField] private GameObject m_CoinAndIngost3DRootV;
        [SerializeField] private GameObject m_JackpotRootV;
        [SerializeField] private GameObject m_FreeGameRootV;
        [SerializeField] private GameObject m_BigBagRootV;
        [SerializeField] private GameObject m_FreeWinRootV;
        [SerializeField] private GameObject m_FreeLianhuaRootV;
        [SerializeField] private GameObject m_FreeMuliteRootV;

        [Header("Lotus sign")]
        [SerializeField] private Image m_LianhuaChar;
        [SerializeField] private Image m_LianhuaCharV;
        [SerializeField] private Sprite m_PlusSpt;
        [SerializeField] private Sprite m_MultSpt;

        private GameObject m_RuleRoot;
        private GameObject m_SelectDragonRoot;
        private GameObject m_GambleRoot;
        private GameObject _gTuichuBox;
        private UIGame17Gamble m_GambleScp;
        private UIGame17ChoiceDragonPage m_SelectDragonPage;

        private GameState _curGameStatus = GameState.enGameState_Init;
        private PlayerState _curPlayerStatus = PlayerState.enPlayerState_Init;
        private string pendingMessage = string.Empty;
        private int _logicSeq;
        // True while the reels scroll or settle; no spin is sent then.
        private bool _isSpinning;
        /// <summary>
        /// Set by RefreshSeatView to the value the chip panel, buttons and spin buttons were last
        /// given.
        /// </summary>
        private bool _bIsMyPlayNow;
        private bool _bIsAuto;
        private bool _bIsAutoPasume;
        private bool _bIsFreeGameWill;
        private bool _bIsJackpotWIll;
        private bool _bIsFreeGameAdd;
        private bool _bOpenGamble;
        private bool _bKnickFromServerForGetoutAfterScroll;
        private string _sKnickReason;
        private int _iAutoTimes;
        private int _iLineCount = 1;
        /// <summary>
        /// Free spins left: the scene's total minus its current count, raised to at least 1 when
        /// the free game starts.
        /// </summary>
        private int _iFreeTimes;
        /// <summary>
        /// Dragon choices still left; PlayDelayedRoutine returns to dragon selection while this is
        /// above 0.
        /// </summary>
        private int _iFreeGameAllowTimes;
        private int viewIndex;
        // The bet per line as shown; it goes out in tenths (0.5 is sent as 5).
        private float _iBetCount;
        private int[] _iBetAray;
        // 1 when the server sends 0.
        private double _roomType = 1;
        // -1 when no automatic spin is due.
        private float _fAutoNextTime = -1f;
        // -1 when no start request waits for its reply.
        private float _fLocalResendOrRecetStartTime = -1f;
        private float _fUpdateJackpotPoolTime;
        private long _lCurTotalWin;
        private long _lFreeGameTotalWin;
        private long _lGambleAmount;
        private long _lLastServerTimestamp;
        private string _cachedText = string.Empty;
        /// <summary>
        /// Never null, because ShowScrollAdWhirl turns a null wild name into an empty string.
        /// </summary>
        private string _sSelectWildName = string.Empty;
        private Coroutine _freeGameTriggerCor;
        private Coroutine _freeGameWinCor;
        private Coroutine _freeGameShowLianhuaCor;
        private Coroutine _gambleLeaveCor;
        private Coroutine _jackpotTriggerCor;
        private Coroutine _jackpotWinCor;

        void Start()
        {
            OnEnterGame();
        }

        // Room entered again: the table is rebuilt unless the server's sequence equals ours.
        private void _OnGameClientBackFromBackground(int eventId, object data)
        {
            // Without a room-enter body nothing is rebuilt.
            ClientProto.SC_CMD_ROOM_ENTER_body body = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            if (body == null)
            {
                return;
            }
            // The rebuild is skipped only for a reconnect whose private room data carries a
            // non-zero sequence equal to GetLogicSeq(); a plain enter, missing room data or a zero
            // sequence always rebuilds.
            if (body.isReconnect && body.roomInfo != null && !string.IsNullOrEmpty(body.roomInfo.fixRoomPrivate))
            {
                TableInfo table = JsonUtility.FromJson<TableInfo>(body.roomInfo.fixRoomPrivate);
                if (table != null && table.logicSeq != 0 && table.logicSeq == GetLogicSeq())
                {
                    return;
                }
            }
            InitRoomFromServer();
        }

        private void vCloseLineThenShowOtherRoot()
        {
            // Both orientations lose their lottery, free-win and column effects before another
            // root is shown.
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.ForceHideScrollLottery();
                m_FrameAniScp.StopRhomusAnim();
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.ForceHideScrollLottery();
                m_FrameAniScpV.StopRhomusAnim();
            }
        }

        // After a forced stop in the free game the reels go straight to their settlement.
        private void FreeGameScrollWhirlScrollManger()
        {
            if (CurrentGameStatus() != GameState.enGameState_In_SmallGame)
            {
                return;
            }
            if (m_ScrollWhirlScp != null)
            {
                // Both reel sets jump together, so the two orientations stay on the same result.
                m_ScrollWhirlScp.JumpToSettlement();
            }
            if (m_ScrollWhirlScpV != null)
            {
                m_ScrollWhirlScpV.JumpToSettlement();
            }
        }

        private void RefreshSeatView(bool bMyPlaying)
        {
            // Stored before the views change, so the flag and the views agree on the value passed
            // in.
            _bIsMyPlayNow = bMyPlaying;
            if (m_PlayerInfoScp != null)
            {
                m_PlayerInfoScp.SetChipsPanelVisibility(bMyPlaying);
            }
            if (m_GameButtonScp != null)
            {
                m_GameButtonScp.Any(bMyPlaying);
            }
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.Any(bMyPlaying);
            }
            // A playable seat resets each spin button's cannot-click state; otherwise both are
            // forced to CanNotClick.
            SetSpinButtonsPlayable(m_SpinButton, bMyPlaying);
            SetSpinButtonsPlayable(m_SpinButtonV, bMyPlaying);
        }

        private static void SetSpinButtonsPlayable(UIGame17SpinButton button, bool playable)
        {
            if (button == null)
            {
                return;
            }
            if (playable)
            {
                button.ResetCannotClickState();
            }
            else
            {
                button.SetButtonStatus(UIGame17SpinButton.ButtonStatus.CanNotClick);
            }
        }

        // An empty scene (a base-game spin) clears the count of dragons left.
        private void UpdateFreeGameView(string sceneInfo)
        {
            if (string.IsNullOrEmpty(sceneInfo))
            {
                m_GameTextScp.SetFreeGameAllowTime(0);
                return;
            }
            FreeGame_Scene scene = JsonUtility.FromJson<FreeGame_Scene>(sceneInfo);
            if (scene == null)
            {
                return;
            }
            _lFreeGameTotalWin = scene.totalWin;
            // e.g. TotalFreeTimes 10 and curFreeTimes 3 leave 7 free spins.
            _iFreeTimes = scene.TotalFreeTimes - scene.curFreeTimes;
            _iFreeGameAllowTimes = scene.rmaindSelectDragonTimes;
            m_GameTextScp.SetFreeGameTimes(scene.curFreeTimes, scene.TotalFreeTimes);
            m_GameTextScp.SetFreeGameAllowTime(_iFreeGameAllowTimes);
            // Only the display is scaled by RoomType; _lFreeGameTotalWin keeps the server's value,
            // which PlayDelayedRoutine later compares with 0.
            m_GameTextScp.TweenFreeGameTotalWin(GameTiming.TruncateToLongExt(_lFreeGameTotalWin / RoomType));
            // The scene's dragon name becomes the wild symbol on both reel sets.
            ShowScrollAdWhirl(scene.selectDragonName);
            UpdateAutoNextTime(false);
        }

        private void ShowScrollAdWhirl(string wildName)
        {
            _sSelectWildName = wildName ?? string.Empty;
            if (m_ScrollWhirlScp != null)
            {
                m_ScrollWhirlScp.SetWildSymbol(_sSelectWildName);
            }
            if (m_ScrollWhirlScpV != null)
            {
                m_ScrollWhirlScpV.SetWildSymbol(_sSelectWildName);
            }
        }

        // The free game's first spin goes out on the next frame.
        private void ClickForStartSmallGame()
        {
            OnSwitchGameStatus(GameState.enGameState_In_SmallGame);
            if (_iFreeTimes <= 0)
            {
                // Raised to 1 when the count is zero or negative.
                _iFreeTimes = 1;
            }
            UpdateAutoNextTime(true);
        }

        private void CloseGamble()
        {
            if (m_GambleRoot != null)
            {
                // Both references are dropped after closing, and the close runs only when a gamble
                // page is held.
                PageManager.ClosePopupByKey(PageManager.Game17GamblePagePrefab);
                m_GambleRoot = null;
                m_GambleScp = null;
            }
        }

        private static void SetRootsActive(GameObject root, GameObject rootV, bool active)
        {
            if (root != null)
            {
                root.SetActive(active);
            }
            if (rootV != null)
            {
                rootV.SetActive(active);
            }
        }

        private IEnumerator SettlementRoutine()
        {
            // Waits one frame before refreshing the chip text.
            yield return null;
            if (m_PlayerInfoScp != null)
            {
                m_PlayerInfoScp.RefreshChipsText(false);
            }
        }

        private IEnumerator FreeGameTriggerRoutine(bool bHaveGold)
        {
            // A gold win waits MediumDelay and then reloads chips from the server; without gold
            // the wait is HalfDelay and the chips are not reloaded. Either path then goes to
            // dragon selection.
            yield return new WaitForSeconds(bHaveGold ? GameTiming.MediumDelay : GameTiming.HalfDelay);
            if (bHaveGold && m_PlayerInfoScp != null)
            {
                m_PlayerInfoScp.ResetChipsFromServer(true);
            }
            OnSwitchGameStatus(GameState.enGameState_In_Select_Dragons);
        }

        private IEnumerator GambleRoutine()
        {
            yield return new WaitForSeconds(GameTiming.HalfDelay);
            _freeGameShowLianhuaCor = null;
            // The lotus effect appears after HalfDelay, with its Coroutine field cleared first.
            ShowLianhuaEffect(true);
        }

        private IEnumerator PlayDelayedRoutine()
        {
            // Both free-win roots stay up for WinDisplayTime while the total tweens.
            SetRootsActive(m_FreeWinRoot, m_FreeWinRootV, true);
            m_GameTextScp.TweenFreeGameTotalWin(GameTiming.TruncateToLongExt(_lFreeGameTotalWin / RoomType));
            yield return new WaitForSeconds(GameTiming.WinDisplayTime);
            SetRootsActive(m_FreeWinRoot, m_FreeWinRootV, false);
            _freeGameWinCor = null;
            // Dragon choices left send the player back to selection; only when none remain does
            // the free game end, with the gamble check offered if the total won is above 0.
            if (_iFreeGameAllowTimes > 0)
            {
                OnSwitchGameStatus(GameState.enGameState_In_Select_Dragons);
                yield break;
            }
            ReturnToCommonGame(_lFreeGameTotalWin > 0);
        }

        private IEnumerator GambleLeaveRoutine()
        {
            yield return new WaitForSeconds(GameTiming.HalfDelay);
            _gambleLeaveCor = null;
            // The gamble page is closed before returning, and ReturnToCommonGame gets no win and
            // bResetChips false, so the chips are left as the gamble showed them.
            CloseGambleAndReset();
            ReturnToCommonGame(false, false);
        }

        private IEnumerator JackpotWinRoutine(long winGold, long jackpotEnterPoolNum)
        {
            // Both big-bag roots show the jackpot win for WinDisplayTime before the return.
            SetRootsActive(m_BigBagRoot, m_BigBagRootV, true);
            m_GameTextScp.TweenJackpotWinValue(winGold / RoomType);
            yield return new WaitForSeconds(GameTiming.WinDisplayTime);
            SetRootsActive(m_BigBagRoot, m_BigBagRootV, false);
            _jackpotWinCor = null;
            // Any positive jackpot win lets the gamble check appear if gambling is open.
            ReturnToCommonGame(winGold > 0);
        }

        private IEnumerator JackpotTrigger(bool bHaveWin)
        {
            yield return new WaitForSeconds(bHaveWin ? GameTiming.MediumDelay : GameTiming.HalfDelay);
            _jackpotTriggerCor = null;
            // Cleared before the chip reload and the turn-over request, so the pending-jackpot
            // flag is already off when the board is asked for.
            _bIsJackpotWIll = false;
            if (bHaveWin && m_PlayerInfoScp != null)
            {
                m_PlayerInfoScp.ResetChipsFromServer(true);
            }
            SendJackpotTurnOverRequest();
        }

        private void ReturnToCommonGame(bool bHaveWin, bool bResetChips = true)
        {
            OnSwitchGameStatus(GameState.enGameState_In_CommonGame);
            // With bResetChips false the chip panel is left unchanged; GambleLeaveRoutine uses
            // this.
            if (m_PlayerInfoScp != null && bResetChips)
            {
                m_PlayerInfoScp.ResetChipsFromServer(true);
            }
            // The gamble check is on only when the round won and gambling is open; the V set
            // mirrors it when assigned.
            m_GameButtonScp.SetCheck(bHaveWin && _bOpenGamble);
            m_GameButtonScp.SetAutoTotalView(_bIsAuto, _iAutoTimes, false);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetCheck(bHaveWin && _bOpenGamble);
                m_GameButtonScpV.SetAutoTotalView(_bIsAuto, _iAutoTimes, false);
            }
            // A pending kick from the server takes precedence: the room is left and auto play is
            // not resumed.
            if (_bKnickFromServerForGetoutAfterScroll)
            {
                vMC_ExitRoomByWarning();
                return;
            }
            ResumeAuto(false);
        }
    }
}
