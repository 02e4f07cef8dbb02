/*
 * Runs the domino table's side menu, wiring its buttons on enable and unwiring them on disable.
 * Seating is judged by whether the account's id appears in the member list of the lobby's last
 * room-enter body. That check drives both the label SetCurrentPath writes and what the stand
 * button does. When seated, the stand button sends a stand-up command. When not seated, it checks
 * that the table has a free seat and that the account's coins reach the room's minimum, then opens
 * the take-coin page. Back-to-lobby records the page and game to return to, then sends its command
 * only after the player confirms.
 */
using ClientProto;
using UnityEngine;
using UnityEngine.UI;

namespace Game5
{
    /// <summary>
    /// The domino table's side menu: stand up (or sit down when not seated), back to the lobby
    /// after a confirm box, and the rules.
    /// </summary>
    public class UIGame5BackPage : MonoBehaviour
    {
        [SerializeField] private Button mCloseButton;
        [SerializeField] private Button mCloseMask;
        [SerializeField] private Button mStandOprButton;
        [SerializeField] private Button mBackToLobbyButton;
        [SerializeField] private Button mRulesButton;
        /// <summary>
        /// Only SetCurrentPath writes this label; the menu does not refresh it by itself.
        /// </summary>
        [SerializeField] private Text mStandOprText;

        private void OnEnable()
        {
            mCloseButton.onClick.AddListener(OnCloseButton);
            mCloseMask.onClick.AddListener(OnCloseButton);
            mStandOprButton.onClick.AddListener(OnStandOprButton);
            mBackToLobbyButton.onClick.AddListener(OnBackToLobbyButton);
            mRulesButton.onClick.AddListener(OnRulesButton);
        }

        private void OnDisable()
        {
            mCloseButton.onClick.RemoveListener(OnCloseButton);
            mCloseMask.onClick.RemoveListener(OnCloseButton);
            mStandOprButton.onClick.RemoveListener(OnStandOprButton);
            mBackToLobbyButton.onClick.RemoveListener(OnBackToLobbyButton);
            mRulesButton.onClick.RemoveListener(OnRulesButton);
        }

        /// <summary>The stand-up button reads "stand up" while seated, "sit down" otherwise.</summary>
        public void SetCurrentPath()
        {
            if (mStandOprText != null)
            {
                mStandOprText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(IsSeated() ? LocKeys2.KEY_GAME5_STAND_UP : LocKeys2.KEY_GAME5_SIT_DOWN);
            }
        }

        /// <summary>
        /// Returns false whenever the account, the room-enter body or its member list is missing,
        /// so the menu then acts as "sit down".
        /// </summary>
        private static bool IsSeated()
        {
            AccountBaseInfo account = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo();
            SC_CMD_ROOM_ENTER_body enter = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            if (account == null || enter == null || enter.memberlist == null)
            {
                return false;
            }
            foreach (RoomMember member in enter.memberlist)
            {
                if (member.id == account.id)
                {
                    return true;
                }
            }
            return false;
        }

        private void OnCloseButton()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLOSE));
            PageManager.ClosePopupByKey(PageManager.Game5BackPageAltPath());
        }

        private void OnRulesButton()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
            PageManager.OpenPage(PageManager.Game5RulesPagePath(), false);
        }

        /// <summary>Seated: stand up (cmd 30). Not seated: sit down, if the table has room and the coins do.</summary>
        private void OnStandOprButton()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
            SC_CMD_ROOM_ENTER_body enter = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            if (IsSeated())
            {
                // The net tips page is opened before the stand-up command is sent, and the menu
                // closes after it.
                PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
                SocketManager.SendRaw(JsonUtility.ToJson(new CS_CMD_ROOM_STANDUP() { cmd = 30 }), false);
                OnCloseButton();
                return;
            }
            if (enter == null)
            {
                return;
            }
            // With maxmember 4 and four members already listed, the player gets the "table full"
            // tip and nothing is sent.
            if (enter.memberlist.Length >= enter.roomInfo.maxmember)
            {
                UIGame5Root.GetInstance().ShowTipsText(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_SITDOWN_FAIL_FULL));
                return;
            }
            // The room's private settings are stored as JSON in fixRoomPrivate; parsing them gives
            // the minGold and maxGold used below.
            DominoProto.FixRoomTexasInfo rule = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(enter.roomInfo.fixRoomPrivate);
            long coin = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().coin;
            // With 500 coins and minGold 1000, the player gets the "not enough money" tip and no
            // page opens.
            if (coin < rule.minGold)
            {
                UIGame5Root.GetInstance().ShowTipsText(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
                return;
            }
            // The menu closes before the take-coin page opens. That page receives the coins, the
            // room's limits, the game id and the room id.
            OnCloseButton();
            GameObject page = PageManager.OpenPage(PageManager.TakeCoinPageAltPath(), false);
            if (page != null && page.GetComponent<UITakeCoinPage>() != null)
            {
                page.GetComponent<UITakeCoinPage>().ShowTakeCoinInfo(coin, rule.minGold, rule.maxGold, enter.gameid, enter.roomid, 1, -1, true, 0L);
            }
        }

        /// <summary>Back to the lobby (cmd 32) once the player confirms.</summary>
        private void OnBackToLobbyButton()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
            // The function page and last game id are set before the confirm box opens, so they
            // stay set even if the player cancels. When no table root exists, the last game id is
            // empty.
            LMMonoSingleton<GameManager>.GetInstance().SetFunctionPage(FunctionPage.enFunc_DominoPage);
            LMMonoSingleton<GameManager>.GetInstance().SetLastGameId(UIGame5Root.GetInstance() != null ? UIGame5Root.GetInstance().mGameID : string.Empty);
            GameObject box = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
            UIMessageBoxPage page = box != null ? box.GetComponent<UIMessageBoxPage>() : null;
            if (page == null)
            {
                return;
            }
            page.SetMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL,
                LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_NOTICE_TITLE),
                LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_BACKPAGE_BACK_MAKESURE),
                result =>
                {
                    // The box closes on either button, but only OK opens the net tips page and
                    // sends the back-to-lobby command.
                    PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
                    if (result == MessageBoxResult.enButton_OK)
                    {
                        PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
                        SocketManager.SendRaw(JsonUtility.ToJson(new CS_CMD_ROOM_BACKLOBBY() { cmd = 32 }), false);
                    }
                });
        }
    }
}
