/*
 * Renders one seat of a 3D table: name, chip text, chair number, head icon and overlays. It turns
 * clicks into a profile view, an invite or a sit-down request. Live play fills it through Init,
 * ApplyRoomMember and ApplyChairStatus, while ShowHistoryMember and SetChipBreakdown fill it from
 * a replay record. Each filling method calls InitNull first so the seat starts blank. The stored
 * room member and the player mode together decide what an empty seat offers and what a click does,
 * and the head countdown is handed to a separate mask component.
 */
namespace PointGame {
    using System.Text;
    using UnityEngine;
    using UnityEngine.UI;
    using System;
    using DominoProto;
    using ClientProto;

    internal sealed class Point3DPlayerInfo : MonoBehaviour {
        [SerializeField]
        private Material m_HeadMaterial;
        [SerializeField]
        private TextMesh m_NameText;
        [SerializeField]
        private TextMesh m_ChipText;
        [SerializeField]
        private TextMesh m_ChairText;
        [SerializeField]
        private TextMesh m_SpecialForHistoryText;
        [SerializeField]
        private GameObject m_SitdownGo;
        [SerializeField]
        private GameObject m_InviteGo;
        [SerializeField]
        private GameObject m_HeadGo;
        [SerializeField]
        private GameObject m_DGo;
        [SerializeField]
        private GameObject m_HeadBlackMaskGo;
        [SerializeField]
        private GameObject m_ClickInUIRootGo;
        [SerializeField]
        private Point3DPlayerHeadMask m_HeadMaskScp;
        [SerializeField]
        private UIPointPlayerResult m_SpecialForHisResult;

        /// <summary>
        /// Zero-based chair index, which stays -1 until Init or ApplyRoomMember sets it. SitDown
        /// passes it to the take-coin page.
        /// </summary>
        int _chairId = -1;
        internal void SetChipText(long total) {
            if (m_ChipText != null) {
                m_ChipText.text = CoinFormatter.MoneyMinus(total);
            }
        }

        /// <summary>
        /// Blank state shared by the fill methods: the invite, sit-down and head objects are
        /// hidden, and name and chips show dashes. Callers then re-enable the one object they need.
        /// </summary>
        void InitNull() {
            if (m_InviteGo != null) {
                m_InviteGo.SetActive(false);
            }

            if (m_SitdownGo != null) {
                m_SitdownGo.SetActive(false);
            }

            if (m_HeadGo != null) {
                m_HeadGo.SetActive(false);
            }

            if (m_NameText != null) {
                m_NameText.text = "-";
            }

            if (m_ChipText != null) {
                m_ChipText.text = "-";
            }
        }
        /// <summary>
        /// cd is the remaining time and fixCd the total time in milliseconds, passed on unchanged.
        /// Nothing happens when no mask component is assigned.
        /// </summary>
        internal void StartHeadCountdown(int cd, int fixCd) {
            if (m_HeadMaskScp != null) {
                m_HeadMaskScp.StartCountdown(cd, fixCd);
            }
        }

        internal void ShowSeat() {
            base.gameObject.SetActive(true);
            if (m_ClickInUIRootGo != null) {
                m_ClickInUIRootGo.SetActive(true);
            }
        }

        internal void HideSeatFully() {
            base.gameObject.SetActive(false);
            if (m_ClickInUIRootGo != null) {
                m_ClickInUIRootGo.SetActive(false);
            }
        }

        internal void SetDActive(bool bfight) {
            if (m_DGo != null) {
                m_DGo.SetActive(bfight == true);
            }
        }

        /// <summary>
        /// The world position of m_DGo stands in as the seat position. Vector3.zero is returned
        /// when it is unassigned.
        /// </summary>
        internal Vector3 GetSeatPosition() {
            if (m_DGo != null) {
                return m_DGo.transform.position;
            }

            return Vector3.zero;
        }

        internal void HideHeadMask() {
            if (m_HeadMaskScp != null) {
                m_HeadMaskScp.StopCountdown();
            }
        }
        PlayerMode _playerMode;

        Texture LoadIconTexture(string iconUrl) {
            return RootForPointGame.Instance().GetHeadTexture(iconUrl);
        }

        /// <summary>
        /// Re-applying the stored member lets an empty seat switch between the invite and sit-down
        /// offers under the new mode. An occupied seat is simply redrawn.
        /// </summary>
        internal void ApplyPlayerMode(PlayerMode mode) {
            _playerMode = mode;
            ApplyRoomMember(_playerInfo);
        }

        internal void SetBlackMaskActive(bool isShow) {
            if (m_HeadBlackMaskGo != null) {
                m_HeadBlackMaskGo.SetActive(isShow);
            }
        }

        /// <summary>
        /// Resets the seat for chairId with no member and labels it one-based, so chair 0 shows
        /// "1". Unlike ApplyRoomMember, a mode other than Game or Watch leaves both invite and
        /// sit-down hidden.
        /// </summary>
        internal void Init(int chairId) {
            _chairId = chairId;
            _playerInfo = null;
            InitNull();
            HideHeadMask();
            SetBlackMaskActive(false);
            if (m_ChairText != null) {
                m_ChairText.text = (chairId + 1).ToString();
            }

            if (_playerMode == PlayerMode.enPlayerMode_Game) {
                if (m_InviteGo != null) {
                    m_InviteGo.SetActive(true);
                }
            } else if (_playerMode == PlayerMode.enPlayerMode_Watch) {
                if (m_SitdownGo != null) {
                    m_SitdownGo.SetActive(true);
                }
            }
        }

        //history
        internal void SetChipBreakdown(long beginJetton, long winScore, long feeJetton) {
            if (m_ChipText != null) {
                StringBuilder sb = new StringBuilder();
                sb.Append(CoinFormatter.MoneyMinus(beginJetton));
                sb.Append("\n");
                sb.Append(winScore < 0 ? "" : "+");
                sb.Append(CoinFormatter.MoneyMinus(winScore));
                sb.Append("\n");
                string feeFormat = CoinFormatter.MoneyMinus(feeJetton);
                // The localised fee text holds a {MONEY} placeholder, which is replaced with the
                // formatted fee.
                sb.Append(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_FEE).Replace("{MONEY}", feeFormat));

                m_ChipText.text = sb.ToString();
            }
        }

        /// <summary>
        /// An occupied seat opens the profile. An empty seat invites in Game mode and tries to sit
        /// down in every other mode, Watch included.
        /// </summary>
        public void OnInfoClick() {
            if (_playerInfo != null) {
                OnBtnInfoClick();
            } else {
                if (_playerMode == PlayerMode.enPlayerMode_Game) {
                    InvitePlayer();
                } else {
                    SitDown();
                }
            }
        }

        /// <summary>
        /// ApplyPlayerMode re-runs ApplyRoomMember with the now-null member, so the seat falls back
        /// to its empty-seat offer.
        /// </summary>
        internal void ResetPlayerInfo() {
            _playerInfo = null;
            ApplyPlayerMode(_playerMode);
        }

        /// <summary>
        /// Only plays the click sound and logs; no invite request is sent from here.
        /// </summary>
        void InvitePlayer() {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(
                LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
            Debug.Log("邀请好友");
        }

        /// <summary>
        /// Fills the seat from a replay record and ignores the live member and the player mode.
        /// </summary>
        internal void ShowHistoryMember(DominoProto.hisMemberInfo pInfo) {
            InitNull();

            if (m_ChairText != null) {
                m_ChairText.text = (pInfo.iChairId + 1).ToString();
            }

            // A betState of 1 marks the player as folded and shows FOLD; any other value clears
            // that text.
            if (pInfo.betState == 1) {
                SetBlackMaskActive(true);
                if (m_SpecialForHistoryText != null) {
                    m_SpecialForHistoryText.text = "FOLD";
                }
            } else {
                if (m_SpecialForHistoryText != null) {
                    m_SpecialForHistoryText.text = string.Empty;
                }
            }

            SetBlackMaskActive(false);

            // An empty chair in the record shows the invite object and keeps the dashes set by
            // InitNull.
            if (!pInfo.bIsSet) {
                if (m_InviteGo != null) {
                    m_InviteGo.SetActive(true);
                }
                return;
            }

            if (m_NameText != null) {
                m_NameText.text = pInfo.name;
            }

            if (m_ChipText != null) {
                StringBuilder sb = new StringBuilder();
                sb.Append(CoinFormatter.MoneyMinus(pInfo.winJetton));
                // The fee line appears only for a positive fee. It uses the raw number through
                // ToString, not CoinFormatter as SetChipBreakdown does.
                if (pInfo.feeJetton > 0) {
                    sb.Append("\n");
                    sb.Append(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_FEE)
                        .Replace("{MONEY}", pInfo.feeJetton.ToString()));
                }

                m_ChipText.text = sb.ToString();
            }

            if (m_HeadMaterial != null) {
                m_HeadMaterial.mainTexture = LoadIconTexture(pInfo.icon);
            }

            if (m_HeadGo != null) {
                m_HeadGo.SetActive(true);
            }

            // The hand-type label is shown only for a winning record. ShowResultPanel calls
            // HideWinEffects on the same view.
            if (m_SpecialForHisResult != null) {
                if (pInfo.winJetton > 0) {
                    var typeStr = CardTypeJudge.GetWinTypeText(pInfo.handCards);
                    m_SpecialForHisResult.SetWinVisibleWithText(true, typeStr);
                }
            }
        }

        internal void ShowResultPanel() {
            if (m_SpecialForHisResult != null) {
                m_SpecialForHisResult.HideWinEffects();
            }
        }

        /// <summary>
        /// Updates name and chips for a chair without touching the head, icon or invite objects. An
        /// unseated chair shows dashes and leaves the black mask as it was; a seated one is masked
        /// while not playing.
        /// </summary>
        internal void ApplyChairStatus(ChairStatus chairStatus) {
            if (chairStatus == null) {
                return;
            }

            if (m_NameText != null) {
                m_NameText.text = chairStatus.bIsSet ? chairStatus.playerNickName : "-";
            }

            if (m_ChipText != null) {
                m_ChipText.text = chairStatus.bIsSet ? CoinFormatter.MoneyMinus(chairStatus.totalJetton) : "-";
            }

            if (chairStatus.bIsSet) {
                SetBlackMaskActive(!chairStatus.isPlaying);
            }
        }

        /// <summary>
        /// Reads the room's minimum and maximum buy-in from the JSON in fixRoomPrivate. If the
        /// account coin is below the minimum it shows a tip and stops; otherwise it opens the
        /// take-coin page for this chair.
        /// </summary>
        void SitDown() {
            ClientProto.SC_CMD_ROOM_ENTER_body roomEnter = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            DominoProto.FixRoomTexasInfo configData = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(roomEnter.roomInfo.fixRoomPrivate);
            if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().coin < configData.minGold) {
                RootForPointGame.Instance().ShowTip(
                    LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
                return;
            }

            Debug.Log("坐下:" + _chairId);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(
                LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));

            long myCoin = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().coin;
            GameObject GObj = PageManager.OpenPage(PageManager.TakeCoinPageAltPath(), false);
            if (GObj != null) {
                UITakeCoinPage com = GObj.GetComponent<UITakeCoinPage>();
                if (com != null) {
                    com.ShowTakeCoinInfo(myCoin, configData.minGold, configData.maxGold, roomEnter.gameid, RootForPointGame.Instance().GetRoomId(), 1, _chairId, true, 0);
                }
            }

            // The GameObject's name is parsed as the seat number into the shared root. If the name
            // is not an integer, TryParse still writes 0 into mCurSitNum and only the log is
            // skipped.
            if (int.TryParse(base.gameObject.name, out RootForPointGame.Instance().mCurSitNum)) {
                print("cur Click is " + RootForPointGame.Instance().mCurSitNum);
            }
        }

        /// <summary>
        /// Stores the member, where null means an empty seat, and redraws from blank. A present
        /// member overrides _chairId with its own chair and is masked while not ready. An empty
        /// seat shows invite in Game mode and sit-down in Watch or any other mode, with the mask
        /// off.
        /// </summary>
        internal void ApplyRoomMember(ClientProto.RoomMember playerInfo) {
            _playerInfo = playerInfo;
            InitNull();
            if (playerInfo != null) {
                _chairId = playerInfo.chair;
                if (m_HeadGo != null) {
                    m_HeadGo.SetActive(true);
                }

                if (m_HeadMaterial != null) {
                    m_HeadMaterial.mainTexture = LoadIconTexture(playerInfo.icon);
                }

                if (m_NameText != null) {
                    m_NameText.text = playerInfo.name;
                }

                SetChipText(playerInfo.jetton);
                SetBlackMaskActive(!playerInfo.bReady);

            } else {
                if (_playerMode == PlayerMode.enPlayerMode_Game) {
                    if (m_InviteGo != null) {
                        m_InviteGo.SetActive(true);
                    }
                } else if (_playerMode == PlayerMode.enPlayerMode_Watch) {
                    if (m_SitdownGo != null) {
                        m_SitdownGo.SetActive(true);
                    }
                } else {
                    if (m_SitdownGo != null) {
                        m_SitdownGo.SetActive(true);
                    }
                }
                SetBlackMaskActive(false);
            }
        }

        /// <summary>
        /// The current seated member; null marks the seat as empty and sends OnInfoClick toward
        /// invite or sit-down.
        /// </summary>
        ClientProto.RoomMember _playerInfo;

        void OnBtnInfoClick() {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(
                LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));

            // If the profile page is already on top, it is only refreshed and this seat's member
            // is not passed to it. Otherwise a new profile page is created, and every
            // InfoDetailForPointGame under it receives the member.
            if (PageManager.GetTopPageNameAlt().Equals(LMMonoSingleton<UGUIHelper>.GetInstance().GetProfilePagePrefab().name)) {
                var com = PageManager.GetTopPageObject();
                if (com != null) {
                    var detail = com.GetComponent<InfoDetailForPointGame>();
                    if (detail != null) {
                        detail.Refresh();
                    }
                }
            } else {
                GameObject ButtonCom = UGUIHelper.CreateInstance(LMMonoSingleton<UGUIHelper>.GetInstance().GetProfilePagePrefab());
                if (ButtonCom != null) {
                    InfoDetailForPointGame[] det =
                        ButtonCom.GetComponentsInChildren<InfoDetailForPointGame>();
                    if (det != null) {
                        foreach (var detailItem in det) {
                            if (detailItem != null) {
                                detailItem.SetMember(_playerInfo);
                            }
                        }
                    }
                }
            }
        }
    }
}
