/*
 * Lists the rooms of the game with id UIRoomSlotMachine.GameSuperDragonId, overriding the request
 * hooks of UIRoomSDDeluxePage so they use that id. Room list replies reach ApplyRoomList as a
 * RoomListPacket. ApplyRoomListMessage then resets the machine view, stores the server's room
 * type, rebuilds the menus and hands the rooms to showSingleGames, which turns them into RoomInfo
 * entries and calls show. The room type stored from each reply is the one SelectRoomType and
 * RequestRoomTypeSwitch send in their next query.
 */
using System.Collections.Generic;
using ClientProto;
using Game20;
using SuperDragonProto;
using UnityEngine;

namespace Game19
{
    sealed class UIRoomSuperDragonPage : UIRoomSDDeluxePage
    {
        /// <summary>
        /// Sends the same message as SendWordGameRefresh; only the game id is set in the body.
        /// </summary>
        protected override void SendWordGameRequest()
        {
            var cs = new CS_CMD_LOBBY_WORD_GAME();
            cs.cmd = (short)CommandCodes.CMD_LOBBY_WORD_GAME;
            cs.body = new CS_CMD_LOBBY_WORD_GAME_body();
            cs.body.gameId = UIRoomSlotMachine.GameSuperDragonId;
            var strMessage = JsonUtility.ToJson(cs);
            SocketManager.SendRaw(strMessage, false);
        }

        /// <summary>
        /// Makes the same call as EnterRoom, passing the room id as text.
        /// </summary>
        protected override void EnterRoomById(int roomId)
        {
            LMMonoSingleton<LobbyManager>.GetInstance().EnterRoom(
                    UIRoomSlotMachine.GameSuperDragonId, roomId.ToString(), -1
                );
        }

        protected override void SelectRoomType()
        {
            LMMonoSingleton<LobbyManager>.GetInstance().QueryRoomList(
                    UIRoomSlotMachine.GameSuperDragonId, _iRoomTypeIndex);
        }

        protected override void SendWordGameRefresh()
        {
            var cs = new CS_CMD_LOBBY_WORD_GAME();
            cs.cmd = (short)CommandCodes.CMD_LOBBY_WORD_GAME;
            cs.body = new CS_CMD_LOBBY_WORD_GAME_body();
            cs.body.gameId = UIRoomSlotMachine.GameSuperDragonId;
            var strMessage = JsonUtility.ToJson(cs);
            SocketManager.SendRaw(strMessage, false);
        }

        protected override void ApplyRoomList(int nid, object param)
        {
            ApplyRoomListMessage(nid, param);
        }
        #region 游戏状态

        private void OnRoomStatesInfo(UIRoomSDDeluxePage.RoomInfo roomItem)
        {
            _roomInfoShowLst.Add(roomItem);
        }

        /// <summary>
        /// param must be a RoomListPacket or the cast throws. clearMachine runs before any reply
        /// data is shown, and evt_UIActive is sent only after the rooms and jetton display are
        /// built.
        /// </summary>
        protected override void ApplyRoomListMessage(int nid, object param)
        {
            var strJson = (RoomListPacket)param;

            SuperDragonProto.SC_SUBS_QUERY_ROOMLIST SC_body = strJson.gameroomList;

            clearMachine();

            _iRoomTypeIndex = SC_body.roomType;

            if (SC_body.roomTypeList != null)
            {
                showRoomType(SC_body.roomTypeList);
            }

            _initRoomTypeMune();
            _initSelectRoomType(string.Empty);
            showSingleGames(SC_body.roomList);
            showJetton(strJson.gameroomList.showJetton);

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent((int)GameEventType.evt_UIActive, null);

            // A non-empty willShowMessage is shown on the tips page for two seconds; if that page
            // or its UITipsPage component is missing, nothing is shown.
            if (!string.IsNullOrEmpty(SC_body.willShowMessage))
            {
                UnityEngine.GameObject oTips = PageManager.OpenPage(PageManager.TipsPagePath(), false);
                if (oTips != null)
                {
                    UITipsPage Page = oTips.GetComponent<UITipsPage>();
                    if (Page)
                        Page.ShowTips(SC_body.willShowMessage, 2f);
                }
            }
        }
        protected override void RequestRoomTypeSwitch()
        {
            LMMonoSingleton<LobbyManager>.GetInstance().QueryRoomList(
                         UIRoomSlotMachine.GameSuperDragonId, _iRoomTypeIndex);
        }
        /// <summary>
        /// The item lists are filled from m_DataItems and m_DataItemsV only while they are null, so
        /// later calls reuse them; a null m_DataItemsV gives an empty list.
        /// </summary>
        private void showSingleGames(SuperDragonProto.RoomUnit[] gamesList)
        {
            if (_roomInfoShowLst == null) _roomInfoShowLst = new List<UIRoomSDDeluxePage.RoomInfo>();
            if (_roomInfobothLst == null) _roomInfobothLst = new List<UIRoomSDDeluxePage.RoomInfo>();
            {//将item UI 化成list
                if (_roomInfoItemLst == null)
                {
                    _roomInfoItemLst = new List<UIRoomSDDeluxePageItem>();
                    for (int i = 0; i < m_DataItems.Length; i++)
                    {
                        _roomInfoItemLst.Add(m_DataItems[i]);
                    }
                }
                if (_roomInfoItemLstV == null)
                {
                    _roomInfoItemLstV = new List<UIRoomSDDeluxePageItem>();
                    if (m_DataItemsV != null)
                    {
                        for (int i = 0; i < m_DataItemsV.Length; i++)
                        {
                            _roomInfoItemLstV.Add(m_DataItemsV[i]);
                        }
                    }
                }
            }
            // Both room lists are emptied before refilling, so a null gamesList shows no rooms.
            // Each RoomUnit becomes a RoomInfo named by its playerName. These are collected in
            // _roomInfobothLst, then appended in the same order to _roomInfoShowLst before show
            // runs.
            _roomInfoShowLst.Clear();
            _roomInfobothLst.Clear();
            if (gamesList != null)
            {
                {//将大厅数据转化成当前页面的数据
                    for (int i = 0; i < gamesList.Length; i++)
                    {
                        UIRoomSDDeluxePage.RoomInfo roomItem = new UIRoomSDDeluxePage.RoomInfo();
                        roomItem.roomId = gamesList[i].roomId;
                        roomItem.roomName = gamesList[i].playerName;
                        roomItem.bIsCanPlay = gamesList[i].bIsCanPlay;
                        _roomInfobothLst.Add(roomItem);
                    }
                }
            }
            _roomInfobothLst.ForEach(OnRoomStatesInfo);
            show();
        }

        protected override void EnterRoom(int roomId)
        {
            LMMonoSingleton<LobbyManager>.GetInstance().EnterRoom(
                    UIRoomSlotMachine.GameSuperDragonId, roomId.ToString(), -1
                );
        }
        #endregion
    }
}
