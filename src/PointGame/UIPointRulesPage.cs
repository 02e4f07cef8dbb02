/*
 * Runs a four-page rules panel whose buttons step one page forward or back, with page 1 only going
 * right and page 4 only going left. Each step plays the domino click sound, shows exactly one page
 * through SetPagesActive, and repeats the same page choice on an optional counterpart panel so
 * both layouts stay on the same page. Listeners are attached in Start and detached in OnDestroy.
 * The close button hands the rules prefab to UGUIHelper.ShowObjectName.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{
   /// <summary>
   /// 二期规则按钮弹出来的界面，这主要是横屏(竖屏可以换一个横屏的规则界面)
   /// </summary>
   public class UIPointRulesPage : MonoBehaviour
   {
      [SerializeField]
      Button mPage1RightBtn;//第一页的右翻按钮

      /// <summary>
      /// Pages 2 and 3 each have a left and a right button, while pages 1 and 4 have only one
      /// button each.
      /// </summary>
      [SerializeField]
      Button mPage2LeftBtn;
      [SerializeField]
      Button mPage2RightBtn;

      [SerializeField]
      Button mPage3LeftBtn;
      [SerializeField]
      Button mPage3RightBtn;

      [SerializeField]
      Button mPage4LeftBtn;

      [SerializeField]
      Button mCloseButton;


      /// <summary>
      /// The four page roots; SetPagesActive turns them on and off together.
      /// </summary>
      [SerializeField]
      GameObject mPg1;
      [SerializeField]
      GameObject mPg2;
      [SerializeField]
      GameObject mPg3;
      [SerializeField]
      GameObject mPg4;

      /// <summary>
      /// Optional second rules panel that follows every page change made here; when it is null only
      /// this panel changes.
      /// </summary>
      [SerializeField]
      UIPointRulesPage mAnotherRulePageForVertical;

      /// <summary>
      /// Each button gets exactly one handler, and OnDestroy removes the same handlers.
      /// </summary>
      void Start()
      {
         mPage1RightBtn.onClick.AddListener(OnPage1RightClick);
         mPage2LeftBtn.onClick.AddListener(OnPage2LeftClick);
         mPage2RightBtn.onClick.AddListener(OnPage2RightClick);
         mPage3LeftBtn.onClick.AddListener(OnPage3LeftClick);
         mPage3RightBtn.onClick.AddListener(OnPage3RightClick);
         mPage4LeftBtn.onClick.AddListener(OnPage4LeftClick);
         mCloseButton.onClick.AddListener(OnCloseClick);
      }




     void OnDestroy()
      {
         mPage1RightBtn.onClick.RemoveListener(OnPage1RightClick);
         mPage2LeftBtn.onClick.RemoveListener(OnPage2LeftClick);
         mPage2RightBtn.onClick.RemoveListener(OnPage2RightClick);
         mPage3LeftBtn.onClick.RemoveListener(OnPage3LeftClick);
         mPage3RightBtn.onClick.RemoveListener(OnPage3RightClick);
         mPage4LeftBtn.onClick.RemoveListener(OnPage4LeftClick);
         mCloseButton.onClick.RemoveListener(OnCloseClick);
      }

      /// <summary>
      /// Moves from page 1 to page 2 on both this panel and the counterpart.
      /// </summary>
      void OnPage1RightClick()
      {
         LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
         SetPagesActive(false, true, false, false);
         if (mAnotherRulePageForVertical != null)
         {
            // This calls SetPagesActive directly, which does not forward again, so two panels that
            // point at each other cannot loop.
            mAnotherRulePageForVertical.SetPagesActive(false, true, false, false);
         }
      }

      /// <summary>
      /// Back from page 2 to page 1.
      /// </summary>
      void OnPage2LeftClick()
      {
         LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
         SetPagesActive(true, false, false, false);
         if (mAnotherRulePageForVertical != null)
         {
            mAnotherRulePageForVertical.SetPagesActive(true, false, false, false);
         }
      }

      /// <summary>
      /// Forward from page 2 to page 3.
      /// </summary>
      void OnPage2RightClick()
      {
         LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
         SetPagesActive(false, false, true, false);
         if (mAnotherRulePageForVertical != null)
         {
            mAnotherRulePageForVertical.SetPagesActive(false, false, true, false);
         }
      }

      /// <summary>
      /// Back from page 3 to page 2; the flags are the same as OnPage1RightClick.
      /// </summary>
      void OnPage3LeftClick()
      {
         LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
         SetPagesActive(false, true, false, false);
         if (mAnotherRulePageForVertical != null)
         {
            mAnotherRulePageForVertical.SetPagesActive(false, true, false, false);
         }
      }

      /// <summary>
      /// Forward from page 3 to the last page.
      /// </summary>
      void OnPage3RightClick()
      {
         LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
         SetPagesActive(false, false, false, true);
         if (mAnotherRulePageForVertical != null)
         {
            mAnotherRulePageForVertical.SetPagesActive(false, false, false, true);
         }
      }

      /// <summary>
      /// Back from page 4 to page 3.
      /// </summary>
      void OnPage4LeftClick()
      {
         LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
         SetPagesActive(false, false, true, false);
         if (mAnotherRulePageForVertical != null)
         {
            mAnotherRulePageForVertical.SetPagesActive(false, false, true, false);
         }
      }

      void OnCloseClick()
      {
         // The close button plays the click sound and then passes the rules prefab to UGUIHelper;
         // it does not change which page is active.
         LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
         UGUIHelper.ShowObjectName(LMMonoSingleton<UGUIHelper>.GetInstance().GetRulesPrefab());
      }

      /// <summary>
      /// 控制现实的页面
      /// </summary>
      internal void SetPagesActive(bool a, bool b, bool c, bool d)
      {
         // The flags map in order to pages 1 to 4, so (false, true, false, false) shows only page
         // 2.
         mPg1.SetActive(a);
         mPg2.SetActive(b);
         mPg3.SetActive(c);
         mPg4.SetActive(d);
      }
   }
}
