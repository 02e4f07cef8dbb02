/*
 * Drives a spin button that tells a quick tap from a press held for GameUtils.ExtraDuration
 * seconds. A press records Time.time, and Update measures how long it has been held. Once the hold
 * reaches the threshold, Update flips the click status and reports it to the UIGame18Root through
 * ChangeStatus. A release before that counts as a tap and calls SetUnis on the root instead. The
 * button status picks the top and bottom texts and which images are enabled, and a click status
 * change re-applies the current button status so the bottom text follows it.
 */
namespace Lorvivio
{
   using UnityEngine;
   using UnityEngine.UI;
   using UnityEngine.EventSystems;
   
   internal sealed class UIGame18SpinButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
   {
      internal enum ButtonStatus   // 按鈕的顯示狀態
      {
         /// <summary>
         /// SetClickStatus and SetClickStatus2 briefly store None so that the same-status check in
         /// SetButtonStatus2 cannot return early. If None is passed in directly, it is drawn like
         /// Defalut.
         /// </summary>
         None = 0,
         Defalut,
         StopScroll,
         StopSettlement,
         CanNotClick,
      }

      internal enum ClickStatus   // 按鈕長按或是短按類型
      {
         SortStatus = 0,
         LongStatus,
      }

      // 按鈕
      [UnityEngine.SerializeField] private Image m_ButtonClickImage;
      [UnityEngine.SerializeField] private Image m_ButtonMaskImage;
      [UnityEngine.SerializeField] private Text m_TopDesText;
      [UnityEngine.SerializeField] private Text m_BotDesText;

      private string _spinTopDes = "SPIN";
      private string _stopTopDes = "STOP";
      private string _spinBotSortDes = "HOLD TO START AUTO SPIN";
      private string _spinBotLongDes = "HOLD TO CANCEL AUTO SPIN";
      private string _stopBotSortDes = "HOLD TO START AUTO SPIN";
      private string _stopBotLongDes = "HOLD TO CANCEL AUTO SPIN";

      /// <summary>
      /// May stay null if Init was never called; every call on it is skipped when it is null.
      /// </summary>
      private UIGame18Root _game17Root;

      /// <summary>
      /// Starts at None (enum value 0), so the first SetButtonStatus2(Defalut) from Init does
      /// render.
      /// </summary>
      private ButtonStatus _enButtonStatus;
      private ClickStatus _enClickStatus = ClickStatus.SortStatus;
      /// <summary>
      /// -1 means no press is being timed, and Update only measures while this differs from -1.
      /// </summary>
      private float _clickStartTime = -1f;
      /// <summary>
      /// After a hold fires, Update pins this at exactly ExtraDuration, so the release that follows
      /// is recognised as the end of a hold and not as a tap. It goes back to -1 only on that
      /// release.
      /// </summary>
      private float _clickDuringTime = -1f;


      /// <summary>
      /// Replaces the six English defaults with localized texts, resets the click status without
      /// redrawing, then applies Defalut. A repeat call while already Defalut does not rewrite the
      /// texts, because SetButtonStatus2 skips an unchanged status.
      /// </summary>
      internal void Init(UIGame18Root game18root)
      {
         this._game17Root = game18root;
         this._spinTopDes = LocManager.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_BUTTON_SPIN);
         this._spinBotSortDes = LocManager.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_BUTTON_SPIN_SORT);
         this._spinBotLongDes = LocManager.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_BUTTON_SPIN_LONG);
         this._stopTopDes = LocManager.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_BUTTON_STOP);
         this._stopBotSortDes = LocManager.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_BUTTON_STOP_SORT);
         this._stopBotLongDes = LocManager.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_BUTTON_STOP_LONG);

         this._enClickStatus = ClickStatus.SortStatus;

         this.SetButtonStatus2(ButtonStatus.Defalut);
      }

      internal ClickStatus GetClickStatus()
      {
         return this._enClickStatus;
      }

      internal ButtonStatus GetButtonStatus()
      {
         return this._enButtonStatus;
      }

      /// <summary>
      /// Runs once per hold, from Update. The toggle redraws the bottom text before the root
      /// receives the new click status.
      /// </summary>
      private void ClickCut()
      {
         SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundKey.TELRIVEX_CLICK_SPIN));

         this.SetClickStatus((this._enClickStatus == ClickStatus.SortStatus) ? ClickStatus.LongStatus : ClickStatus.SortStatus);
         if(this._game17Root != null)
         {
            this._game17Root.ChangeStatus(this._enClickStatus);
         }
      }

      /// <summary>
      /// If the status is unchanged, nothing happens. Without the None step, SetButtonStatus2 would
      /// see the same status and skip redrawing the bottom text for the new click status.
      /// </summary>
      internal void SetClickStatus(ClickStatus enClickStatus)
      {
         if(this._enClickStatus == enClickStatus)
         {
            return;
         }

         this._enClickStatus = enClickStatus;

         ButtonStatus currentStatus = this._enButtonStatus;
         this._enButtonStatus = ButtonStatus.None;
         this.SetButtonStatus2(currentStatus);
      }


      /// <summary>
      /// Maps StopScroll and StopSettlement to the stop texts with the click image on. CanNotClick
      /// gets the spin texts with the mask on. Anything else gets the spin texts with both images
      /// off.
      /// </summary>
      internal void SetButtonStatus(ButtonStatus enBtnStatus)
      {
         if(this._enButtonStatus == enBtnStatus)
         {
            return;
         }

         this._enButtonStatus = enBtnStatus;
         switch(this._enButtonStatus)
         {
            case ButtonStatus.StopScroll:
            case ButtonStatus.StopSettlement:
               {
                  this.SetButtonEnable2();
               }
               break;

            case ButtonStatus.CanNotClick:
               {
                  this.SetButtonDisable();
               }
               break;

            case ButtonStatus.Defalut:
            default:
               {
                  this.SetButtonDefalut2();
               }
               break;
         }
      }

      /// <summary>
      /// Handles a tap. It is ignored while CanNotClick, and also in LongStatus while Defalut, so
      /// in LongStatus a tap only acts when a stop status is showing.
      /// </summary>
      private void SetButtonUnisonStatus()
      {
         if(this._enButtonStatus == ButtonStatus.CanNotClick)
         {
            return;
         }

         if((this._enClickStatus == ClickStatus.LongStatus) && (this._enButtonStatus == ButtonStatus.Defalut))
         {
            return;
         }

         SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundKey.TELRIVEX_CLICK_SPIN));

         if(this._game17Root != null)
         {
            this._game17Root.SetUnis(); 
         }
      }

      /// <summary>
      /// Called by the EventSystem. A press on a CanNotClick button starts no timing, so Update
      /// never turns it into a hold.
      /// </summary>
      public void OnPointerDown(PointerEventData eventData)
      {
         //設置從點擊到開始滿載局部特效的時間
         if(this._enButtonStatus != ButtonStatus.CanNotClick)
         {
            this._clickStartTime = Time.time;
         }
         else
         {
            Debug.Log("on point down  but can't do");
         }
         
      }

      public void OnPointerUp(PointerEventData eventData)
      {
         // Clearing the start time stops Update from measuring. The branch below then decides
         // between the end of a hold and a tap.
         this._clickStartTime = -1f;
         // True only when Update already fired ClickCut for this press. In that case the value is
         // just reset, so a hold does not also act as a tap.
         if (this._clickDuringTime >= GameUtils.ExtraDuration)
         {
            this._clickDuringTime = -1f;
         }
         else
         {
            this.SetButtonUnisonStatus();
         }
      }

      /// <summary>
      /// Keeps the spin texts but swaps the click image for the mask, showing the button as
      /// unavailable.
      /// </summary>
      private void SetButtonDisable()
      {
         if(this.m_TopDesText != null)
         {
            this.m_TopDesText.text = _spinTopDes;
         }

         if(this.m_BotDesText != null)
         {
            this.m_BotDesText.text = (this._enClickStatus == ClickStatus.SortStatus) ? this._spinBotSortDes : this._spinBotLongDes;
         }

         //關閉按鈕功能顯示
         if(this.m_ButtonClickImage != null)
         {
            this.m_ButtonClickImage.enabled = false;
         }

         //打開遮罩
         if(this.m_ButtonMaskImage != null)
         {
            this.m_ButtonMaskImage.enabled = true;
         }
      }
     
      /// <summary>
      /// Shows the stop texts and the click image, and hides the mask.
      /// </summary>
      private void SetButtonEnable2()
      {
         if(this.m_TopDesText != null)
         {
            this.m_TopDesText.text = this._stopTopDes;
         }


         if(this.m_BotDesText != null)
         {
            this.m_BotDesText.text = (this._enClickStatus == ClickStatus.SortStatus) ? this._stopBotSortDes : this._stopBotLongDes;
         }

         if(this.m_ButtonClickImage != null)
         {
            this.m_ButtonClickImage.enabled = true;
         }

         if(this.m_ButtonMaskImage != null)
         {
            this.m_ButtonMaskImage.enabled = false;
         }
      }

      /// <summary>
      /// Same steps as OnPointerDown, on the same shared timing fields, for callers that forward
      /// pointer events themselves.
      /// </summary>
      public void HandlePointerDown(PointerEventData data)
      {
         //設置從點擊到開始滿載局部特效的時間
         if(this._enButtonStatus != ButtonStatus.CanNotClick)
         {
            this._clickStartTime = Time.time;
         }
         else
         {
            Debug.Log("on point down  but can't do");
         }
      }

      /// <summary>
      /// Same steps as OnPointerUp, on the same shared timing fields.
      /// </summary>
      public void HandlePointerUp(PointerEventData data)
      {
         this._clickStartTime = -1f;
         if (this._clickDuringTime >= GameUtils.ExtraDuration)
         {
            this._clickDuringTime = -1f;
         }
         else
         {
            this.SetButtonUnisonStatus();
         }
      }

      private void Update()
      {
         //在這裡持續偵測
         if (this._clickStartTime != -1f)
         {
            // Example: pressed at 5.0 and checked at 5.4, this gives 0.4. That is a hold only if
            // ExtraDuration is 0.4 or less; otherwise measuring continues on later frames.
            this._clickDuringTime = Time.time - this._clickStartTime;
            if(this._clickDuringTime >= GameUtils.ExtraDuration)
            {
               // Resetting the start time makes the hold fire once per press, not on every later
               // frame.
               this._clickStartTime = -1f;
               this._clickDuringTime = GameUtils.ExtraDuration;
               this.ClickCut();
            }
         }
      }

      /// <summary>
      /// Spin texts with both images off: neither active nor masked.
      /// </summary>
      private void SetButtonDefalut2()
      {
         if(this.m_TopDesText != null)
         {
            this.m_TopDesText.text = _spinTopDes;
         }

         if(this.m_BotDesText != null)
         {
            this.m_BotDesText.text = (this._enClickStatus == ClickStatus.SortStatus) ? this._spinBotSortDes : this._spinBotLongDes;
         }

         if(this.m_ButtonClickImage != null)
         {
            this.m_ButtonClickImage.enabled = false;
         }

         if(this.m_ButtonMaskImage != null)
         {
            this.m_ButtonMaskImage.enabled = false;
         }
      }

    

      /// <summary>
      /// Identical to Init: it sets the root, loads the localized texts and applies Defalut.
      /// </summary>
      internal void Init2(UIGame18Root game17Root)
      {
         this._game17Root = game17Root;
         this._spinTopDes = LocManager.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_BUTTON_SPIN);
         this._spinBotSortDes = LocManager.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_BUTTON_SPIN_SORT);
         this._spinBotLongDes = LocManager.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_BUTTON_SPIN_LONG);
         this._stopTopDes = LocManager.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_BUTTON_STOP);
         this._stopBotSortDes = LocManager.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_BUTTON_STOP_SORT);
         this._stopBotLongDes = LocManager.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_BUTTON_STOP_LONG);

         this._enClickStatus = ClickStatus.SortStatus;

         this.SetButtonStatus2(ButtonStatus.Defalut);
      }

      /// <summary>
      /// Acts only when leaving CanNotClick. It redraws the default look, then writes the field
      /// directly without going through SetButtonStatus2. Any other status is left as it is.
      /// </summary>
      internal void ResetCanNotClick()
      {
         if(this._enButtonStatus == ButtonStatus.CanNotClick)
         {
            this.SetButtonDefalut2();
            this._enButtonStatus = ButtonStatus.Defalut;
         }
      }

      /// <summary>
      /// Same steps as ResetCanNotClick.
      /// </summary>
      internal void ResetCanNotClickAlt()
      {
         if(this._enButtonStatus == ButtonStatus.CanNotClick)
         {
            this.SetButtonDefalut2();
            this._enButtonStatus = ButtonStatus.Defalut;
         }
      }

      /// <summary>
      /// Same redraw trick as SetClickStatus: storing None forces SetButtonStatus2 to re-render the
      /// current status.
      /// </summary>
      internal void SetClickStatus2(ClickStatus enClickStatus)
      {
         if(this._enClickStatus == enClickStatus)
         {
            return;
         }

         this._enClickStatus = enClickStatus;

         ButtonStatus currentStatus = this._enButtonStatus;
         this._enButtonStatus = ButtonStatus.None;
         this.SetButtonStatus2(currentStatus);
      }

      /// <summary>
      /// Used by both Init paths and both click status setters. It maps statuses the same way as
      /// SetButtonStatus.
      /// </summary>
      internal void SetButtonStatus2(ButtonStatus enBtnStatus)
      {
         if(this._enButtonStatus == enBtnStatus)
         {
            return;
         }

         this._enButtonStatus = enBtnStatus;
         switch(this._enButtonStatus)
         {
            case ButtonStatus.StopScroll:
            case ButtonStatus.StopSettlement:
               {
                  this.SetButtonEnable2();
               }
               break;

            case ButtonStatus.CanNotClick:
               {
                  this.SetButtonDisable();
               }
               break;

            case ButtonStatus.Defalut:
            default:
               {
                  this.SetButtonDefalut2();
               }
               break;
         }
      }

      internal ClickStatus GetClickStatusValue()
      {
         return this._enClickStatus;
      }

      internal ButtonStatus GetButtonStatusValue()
      {
         return this._enButtonStatus;
      }
   }
}
