/*
 * Draws one history button. It parses a GameHistory JSON entry, seats the viewer's own member
 * record on a small player view and writes the hand's time, while a select image marks the current
 * button. SetHistoryData and BindHistoryData do identical work, as do ShowSelected and
 * MarkSelected, and HideSelected and UnmarkSelected.
 */
using DominoProto;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game5
{
    public class UIGame5HistoryPageItem : MonoBehaviour
    {
        //当前选中图片
        [SerializeField]
        private Image mSelectImage;

        //具体时间
        [SerializeField]
        private Text mDateText;

        //进度条上面显示的玩家信息
        [SerializeField]
        private UIGame5Player mPlayer;

        #region 注册事件和反注册事件

        private void OnDestroy()
        {
            this.mSelectImage = null;
            this.mDateText = null;
        }
        #endregion

        public void ShowSelected()
        {
            this.mSelectImage.gameObject.SetActive(true);
        }

        public void SetHistoryData(string jsonMessge)
        {
            GameHistory hisRoomInfo = JsonUtility.FromJson<GameHistory>(jsonMessge);
            // The viewer's record is taken as memList[selfChair], so memList must be ordered by
            // chair. The dealer flag is true when that member's iChairId equals Button.
            this.mPlayer.ShowSeatedPlayer(hisRoomInfo.memList[hisRoomInfo.selfChair], hisRoomInfo.memList[hisRoomInfo.selfChair].iChairId == hisRoomInfo.Button, false);
            // time is seconds since 1970-01-01, shifted by seven hours before formatting; a time
            // of 3600 is shown as "01-01    08:00".
            var time = new System.DateTime(1970, 1, 1);
            time = time.AddSeconds(hisRoomInfo.time);
            time = time.AddHours(7);
            this.mDateText.text = time.ToString("MM-dd    HH:mm");
        }

        public void HideSelected()
        {
            this.mSelectImage.gameObject.SetActive(false);
        }

        public void UnmarkSelected()
        {
            this.mSelectImage.gameObject.SetActive(false);
        }

        public void BindHistoryData(string jsonMessge)
        {
            GameHistory hisRoomInfo = JsonUtility.FromJson<GameHistory>(jsonMessge);
            this.mPlayer.ShowSeatedPlayer(hisRoomInfo.memList[hisRoomInfo.selfChair], hisRoomInfo.memList[hisRoomInfo.selfChair].iChairId == hisRoomInfo.Button, false);
            var time = new System.DateTime(1970, 1, 1);
            time = time.AddSeconds(hisRoomInfo.time);
            time = time.AddHours(7);
            this.mDateText.text = time.ToString("MM-dd    HH:mm");
        }

        public void MarkSelected()
        {
            this.mSelectImage.gameObject.SetActive(true);
        }
    }
}
