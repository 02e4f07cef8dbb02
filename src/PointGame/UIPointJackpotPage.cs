/*
 * Shows the jackpot payout multipliers and closes itself through UGUIHelper. The close listener is
 * added in OnEnable and removed in OnDisable, so it is bound only while the page is active.
 */
using DominoProto;
using UnityEngine.UI;
using UnityEngine;

namespace PointGame
{
    public class UIPointJackpotPage : MonoBehaviour
    {
        [SerializeField]
        private Button mCloseButton;
        [SerializeField]
        private Text[] mTimesValuesWord;

        private void OnDestroy()
        {

        }

        private void OnDisable()
        {
            mCloseButton.onClick.RemoveListener(OnCloseButtonClick);
        }

        private void OnEnable()
        {
            mCloseButton.onClick.AddListener(OnCloseButtonClick);
        }

        private void Start()
        {

        }

        public void SetTimesValues(FixRoomTexasInfo times)
        {
            // A null info leaves the previous texts in place.
            if (times == null)
            {
                return;
            }
            // mTimesValuesWord needs at least four entries, filled as royal flush, straight flush,
            // four of a kind and full house; royalFlushTimes 100 shows "= 100x".
            mTimesValuesWord[0].text = "= " + times.royalFlushTimes + "x";
            mTimesValuesWord[1].text = "= " + times.straightFlushTimes + "x";
            mTimesValuesWord[2].text = "= " + times.fourKindTimes + "x";
            mTimesValuesWord[3].text = "= " + times.fullHouseTimes + "x";
        }

        private void OnCloseButtonClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_CLOSE));
            UGUIHelper.ShowObjectName(LMMonoSingleton<UGUIHelper>.GetInstance().GetJackpotPrefab());
        }
    }
}
