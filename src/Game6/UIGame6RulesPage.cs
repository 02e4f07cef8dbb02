/*
 * Drives a three-page rules popup. Each arrow button calls SetPgAct, which plays the click sound
 * and then activates one page object and deactivates the others. The close button plays the same
 * sound and asks PageManager to close the popup by its config key. Listeners are added in Start
 * and removed in OnDestroy, so both methods must name the same handler methods.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
namespace Game6
{
    public class UIGame6RulesPage : MonoBehaviour
    {
        [SerializeField] private Button mPage1RightBtn;
        [SerializeField] private Button mPage2LeftBtn;
        [SerializeField] private Button mPage2RightBtn;
        [SerializeField] private Button mPage3LeftBtn;
        [SerializeField] private Button mCloseButton;


        [SerializeField] private GameObject mPg1;
        [SerializeField] private GameObject mPg2;
        [SerializeField] private GameObject mPg3;

        void Start()
        {

            // Each arrow moves by one page. Page 1 has only a right arrow and page 3 only a left
            // one, so navigation stops at both ends.
            mPage1RightBtn.onClick.AddListener(P1ToP2);
            mPage2LeftBtn.onClick.AddListener(P2ToP1);
            mPage2RightBtn.onClick.AddListener(P2ToP3);
            mPage3LeftBtn.onClick.AddListener(P3ToP2);


            mCloseButton.onClick.AddListener(Close);

        }
        private void P1ToP2()
        {
            SetPgAct(false, true, false, false);
        }
        private void P2ToP1()
        {
            SetPgAct(true, false, false, false);
        }
        private void P2ToP3()
        {
            SetPgAct(false, false, true, false);
        }
        private void P3ToP2()
        {
            SetPgAct(false, true, false, false);
        }
        private void P3ToP4()
        {
            SetPgAct(false, false, false, true);

        }
        private void P4ToP3()
        {
            SetPgAct(false, false, true, false);
        }
        /// <summary>
        /// The flags are per page, in order. For example, P2ToP3 passes (false, false, true,
        /// false), which leaves only mPg3 active. The sound plays before the pages toggle on every
        /// call.
        /// </summary>
        private void SetPgAct(bool a, bool b, bool c, bool d)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKeys.SevenPoker_CLICK));
            mPg1.SetActive(a);
            mPg2.SetActive(b);
            mPg3.SetActive(c);
        }
        private void Close()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKeys.SevenPoker_CLICK));
            // The popup is closed through PageManager by key rather than by destroying this object
            // here.
            PageManager.ClosePopupByKey(UIGame6Config.S_GAME6_RULERPAGE);

        }
        private void OnDestroy()
        {
            // Method-group delegates for the same instance method compare equal, so RemoveListener
            // finds the ones added in Start.
            mPage1RightBtn.onClick.RemoveListener(P1ToP2);
            mPage2LeftBtn.onClick.RemoveListener(P2ToP1);
            mPage2RightBtn.onClick.RemoveListener(P2ToP3);
            mPage3LeftBtn.onClick.RemoveListener(P3ToP2);

            mCloseButton.onClick.RemoveListener(Close);
        }
    }
}
