/*
 * Shows one row of the history list: BindHistory parses a record's JSON, shows the viewer's own
 * seat in mPlayer and formats the record time, while ShowSelection and HideSelection toggle the
 * highlight image that UIPointHistoryPage drives.
 */
using UnityEngine.UI;
using UnityEngine;
using DominoProto;

namespace PointGame
{
    /// <summary>
    /// UI物品页面
    /// </summary>
    public class UIPointHistoryPageItem : MonoBehaviour
    {
        [SerializeField]
        private Image mSelectImage;
        [SerializeField]
        private Text mDateText;
        [SerializeField]
        private UIPointPlayer mPlayer;


        private void OnDestroy()
        {
            mSelectImage = null;
            mDateText = null;
        }


        public void ShowSelection()
        {
            mSelectImage.gameObject.SetActive(true);
        }

        public void HideSelection() {
            mSelectImage.gameObject.SetActive(false);
        }

        public void BindHistory(string json)
        {
             GameHistory history = JsonUtility.FromJson<GameHistory>(json);
             // memList is indexed by selfChair, so the viewer's entry must sit at that position.
             mPlayer.SetSeatInfo(history.memList[history.selfChair],history.memList[history.selfChair].iChairId == history.Button,false);       
             System.DateTime times = new System.DateTime(1970, 1, 1);
             // history.time counts seconds from the Unix epoch; the fixed seven-hour shift shows
             // it at UTC+7 whatever the device's zone.
             times = times.AddSeconds(history.time);
             times = times.AddHours(7); //+7
             mDateText.text = times.ToString("MM-dd    HH:mm");

        }
    }
}
