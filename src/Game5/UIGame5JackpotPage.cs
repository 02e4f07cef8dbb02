/*
 * Shows the jackpot payout multipliers for four poker hands and closes itself from its close
 * button. The button's listener is added in OnEnable and removed in OnDisable. SetTimesValues and
 * UpdateTimesValues fill the same labels the same way.
 */
using DominoProto;
using UnityEngine;
using UnityEngine.UI;

namespace Game5
{
    public class UIGame5JackpotPage : MonoBehaviour
    {
        [SerializeField]
        private Button mCloseButton;
        [SerializeField]
        private Text[] mTimesValuesWord;

        public void SetTimesValues(DominoProto.FixRoomTexasInfo fixRoomTexasInfo)
        {
            // A null info leaves the labels as they were.
            if (fixRoomTexasInfo == null)
            {
                return;
            }
            // Slots 0 to 3 hold royal flush, straight flush, four of a kind and full house, in
            // that order, so mTimesValuesWord needs at least four entries. A royalFlushTimes of
            // 100 reads "= 100x".
            this.mTimesValuesWord[0].text = "= " + fixRoomTexasInfo.royalFlushTimes + "x";
            this.mTimesValuesWord[1].text = "= " + fixRoomTexasInfo.straightFlushTimes + "x";
            this.mTimesValuesWord[2].text = "= " + fixRoomTexasInfo.fourKindTimes + "x";
            this.mTimesValuesWord[3].text = "= " + fixRoomTexasInfo.fullHouseTimes + "x";
        }

        void Start()
        {
        }

        private void OnDisable()
        {
            this.mCloseButton.onClick.RemoveListener(OnCloseButtonClick);
        }

        private void OnCloseButtonClick()
        {
            // Plays the close sound, then closes this popup by its Game5JackpotPagePrefab key.
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_CLOSE));
            PageManager.ClosePopupByKey(PageManager.Game5JackpotPagePrefab);
        }

        public void UpdateTimesValues(FixRoomTexasInfo fixRoomTexasInfo)
        {
            if (fixRoomTexasInfo == null)
            {
                return;
            }
            this.mTimesValuesWord[0].text = "= " + fixRoomTexasInfo.royalFlushTimes + "x";
            this.mTimesValuesWord[1].text = "= " + fixRoomTexasInfo.straightFlushTimes + "x";
            this.mTimesValuesWord[2].text = "= " + fixRoomTexasInfo.fourKindTimes + "x";
            this.mTimesValuesWord[3].text = "= " + fixRoomTexasInfo.fullHouseTimes + "x";
        }

        private void OnEnable()
        {
            this.mCloseButton.onClick.AddListener(OnCloseButtonClick);
        }
    }
}
