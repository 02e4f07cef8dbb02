/*
 * Drives the lottery number keypad and its side buttons, forwarding every action to the
 * UIGame40Root singleton. Start wires each number key's ButtonPointerDown. Pressing a key records
 * the time and the ImageBig child of the object under the pointer. Update shows that image once
 * the press has lasted over a second, and releasing the key hides it and submits the key's digit.
 * The other buttons map straight to root calls, with clear sent as digit -1. The public setters
 * let the root dim and disable buttons and resize the pay panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using Chip = DG.Tweening.Core.TweenerCore<int, int, DG.Tweening.Plugins.Options.NoOptions>;

public class UIGame40Keys : MonoBehaviour
{
    [SerializeField]
    private Button luckly;
    [SerializeField]
    private Button delete;
    [SerializeField]
    private Button confirm;
    /// <summary>
    /// Each entry needs a ButtonPointerDown component; Start overwrites its press and release
    /// callbacks.
    /// </summary>
    [SerializeField]
    private GameObject[] numItems;
    [SerializeField]
    private GameObject payObj;
    [SerializeField]
    private GameObject textTitle;
    [SerializeField]
    private Button payBet;
    [SerializeField]
    private RectTransform img;
    [SerializeField]
    private GameObject imgMask;
    [Header("Vertical"), Space(10)]
    [SerializeField]
    private Button AddSlip;
    [SerializeField]
    private Button LastAmount;

    //鼠标按住1秒钟查看图片
    bool clickD = false;
    /// <summary>
    /// Time.time at pointer down; Update measures the hold against it while clickD is true.
    /// </summary>
    float firstTime;
    private GameObject curImage;

    private string betNum = string.Empty;

    private void OnDisable()
    {
    }

    /// <summary>
    /// Runs on pointer up. It relies on each number key's object name being an integer, which is
    /// passed to OnKeypadDigit.
    /// </summary>
    private void HandlePointDownTime(PointerEventData evenData)
    {
        Debug.Log("退出长按 隐藏图片");
        clickD = false;
        // In game 14, releasing a key switches the root back to bet mode before the digit is sent.
        if (UIGame40Root.GetInstance().curGameId == 14)
        {
            UIGame40Root.GetInstance().btnData = UIGame40Root.ButtonMode.bet;
        }
        UIGame40Root.GetInstance().OnKeypadDigit(int.Parse(evenData.pointerPress.name));
        // Hiding on release ends the preview whether or not Update had already shown it.
        if (curImage != null)
        {
            curImage.SetActive(false);
            curImage = null;
        }
    }

    void OnEnable()
    {
    }

    private void OnDestroy()
    {
        delete.onClick.RemoveListener(ClearClick);
        luckly.onClick.RemoveListener(LucklyBetClick);
        confirm.onClick.RemoveListener(BetConfire);
        AddSlip.onClick.RemoveListener(AddSlipClick);
        LastAmount.onClick.RemoveListener(LastAmountClick);
    }

    void Start()
    {
        for (int i = 0; i < numItems.Length; i++)
        {
            // The callback uses no loop index; the image is taken from whatever the pointer hit,
            // so it is looked up again on every press.
            numItems[i].GetComponent<ButtonPointerDown>().onPointDown = ((PointerEventData eventData) =>
            {
                Debug.Log("鼠标按下");

                clickD = true;
                firstTime = Time.time;

                // transform.Find returns null when the hit object has no ImageBig child, and
                // reading gameObject from that null then throws.
                curImage = eventData.pointerCurrentRaycast.gameObject.transform.Find("ImageBig").gameObject;
            });
            numItems[i].GetComponent<ButtonPointerDown>().onPointUp = HandlePointDownTime;
        }

        delete.onClick.AddListener(ClearClick);
        luckly.onClick.AddListener(LucklyBetClick);
        confirm.onClick.AddListener(BetConfire);
        AddSlip.onClick.AddListener(AddSlipClick);
        // When Screen is anything but 1, LastAmount gets its listener and both AddSlip and
        // LastAmount start dimmed and disabled until the root enables them. When Screen is 1,
        // neither is touched here.
        if (PlayerPrefs.GetInt("Screen") != 1)
        {
            LastAmount.onClick.AddListener(LastAmountClick);
            SetAddSlipEnabled(false);
            SetLastAmountInteractable(false);
        }
    }

    void ClearClick()
    {
        // Delete goes through the same OnKeypadDigit entry as the digits, using -1 as its value.
        UIGame40Root.GetInstance().OnKeypadDigit(-1);
    }

    void LucklyBetClick()
    {
        UIGame40Root.GetInstance().CallLuckCoin();
    }

    void BetConfire()
    {
        UIGame40Root.GetInstance().RequestBet();
    }

    void AddSlipClick()
    {
        UIGame40Root.GetInstance().SetBetSlip();
    }

    void LastAmountClick()
    {
        UIGame40Root.GetInstance().SetLastBet();
    }

    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void Update()
    {
        if (clickD)
        {
            //当 按钮被按着 且 按下的时间大于1s
            if (Time.time - firstTime > 1.0f)
            {
                Debug.Log("显示图片");
                clickD = false;
                if (curImage != null)
                {
                    curImage.SetActive(true);
                }
            }
        }
    }

    public void SetLastAmountInteractable(bool isLuckCoin)
    {
        // Both conditions are needed: a true argument alone leaves the button dimmed while the
        // root is not in bet mode.
        if (UIGame40Root.GetInstance().btnData == UIGame40Root.ButtonMode.bet && isLuckCoin)
        {
            LastAmount.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            LastAmount.transform.Find("Text").GetComponent<Text>().color = new Color(1, 1, 1, 1);
            // Disabling the Button component stops its clicks, and the alpha set above is what
            // shows the state.
            LastAmount.GetComponent<Button>().enabled = true;
        }
        else
        {
            LastAmount.GetComponent<Image>().color = new Color(1, 1, 1, 0.2f);
            LastAmount.transform.Find("Text").GetComponent<Text>().color = new Color(1, 1, 1, 0.2f);
            LastAmount.GetComponent<Button>().enabled = false;
        }
    }

    /// <summary>
    /// Same as SetLastAmountInteractable; both names lead to one implementation.
    /// </summary>
    public void SetLastAmountEnabled(bool isLuckCoin)
    {
        SetLastAmountInteractable(isLuckCoin);
    }

    //变换确认投注按钮的状态
    public void SetAddSlipEnabled(bool isBetFree)
    {
        // Unlike LastAmount, only the argument decides here, with no check of the root's mode.
        if (isBetFree)
        {
            AddSlip.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            AddSlip.transform.Find("Text").GetComponent<Text>().color = new Color(1, 1, 1, 1);
            AddSlip.GetComponent<Button>().enabled = true;
        }
        else
        {
            AddSlip.GetComponent<Image>().color = new Color(1, 1, 1, 0.2f);
            AddSlip.transform.Find("Text").GetComponent<Text>().color = new Color(1, 1, 1, 0.2f);
            AddSlip.GetComponent<Button>().enabled = false;
        }
    }

    /// <summary>
    /// Same as SetAddSlipEnabled.
    /// </summary>
    public void SetAddSlipInteractable(bool isBetFree)
    {
        SetAddSlipEnabled(isBetFree);
    }

    /// <summary>
    /// 设置银行列表打开状态
    /// </summary>
    /// <param name="isOpen"></param>
    public void SetPayPanelVisible(bool isOpen)
    {
        // Closing hides payBet's TextS child, but opening does not reactivate it.
        payObj.SetActive(isOpen);
        // With Screen set to 1, only the height changes (156 open, 91 closed). Otherwise the width
        // is kept and the height is 677 or 480.
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            if (isOpen)
            {
                img.sizeDelta = new Vector2(1122, 156);
            }
            else
            {
                img.sizeDelta = new Vector2(1122, 91);
                payBet.transform.Find("TextS").gameObject.SetActive(false);
            }
        
        }
        else
        {
            if (isOpen)
            {
                img.sizeDelta = new Vector2(img.sizeDelta.x, 677);
            }
            else
            {
                img.sizeDelta = new Vector2(img.sizeDelta.x, 480);
                payBet.transform.Find("TextS").gameObject.SetActive(false);
            }
        }
      

    }

    /// <summary>
    /// Same as SetPayPanelVisible.
    /// </summary>
    public void SetPayPanelState(bool isOpen)
    {
        SetPayPanelVisible(isOpen);
    }

    /// <summary>
    /// 投注按钮是否可以点击-横版
    /// </summary>
    public void UpdateLuckyButton()
    {
        Debug.Log("当前游戏的ID为：" + UIGame40Root.GetInstance().curGameId + "当前的DrowRowpID为：" + UIGame40Root.GetInstance().currentItem);
        // The button is enabled only in bet mode with currentItem neither 2 nor 3; any other state
        // dims and disables it.
        if (UIGame40Root.GetInstance().btnData == UIGame40Root.ButtonMode.bet && UIGame40Root.GetInstance().currentItem!=2&&UIGame40Root.GetInstance().currentItem!=3)
        {
            luckly.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            luckly.transform.Find("Text").GetComponent<Text>().color = new Color(1, 1, 1, 1);
            luckly.GetComponent<Button>().enabled = true;
        }
        else
        {
            luckly.GetComponent<Image>().color = new Color(1, 1, 1, 0.2f);
            luckly.transform.Find("Text").GetComponent<Text>().color = new Color(1, 1, 1, 0.2f);
            luckly.GetComponent<Button>().enabled = false;
        }
    }

    /// <summary>
    /// Same test and effect as UpdateLuckyButton.
    /// </summary>
    public void RefreshLuckyButton()
    {
        Debug.Log("当前游戏的ID为：" + UIGame40Root.GetInstance().curGameId + "当前的DrowRowpID为：" + UIGame40Root.GetInstance().currentItem);
        if (UIGame40Root.GetInstance().btnData == UIGame40Root.ButtonMode.bet && UIGame40Root.GetInstance().currentItem != 2 && UIGame40Root.GetInstance().currentItem != 3)
        {
            luckly.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            luckly.transform.Find("Text").GetComponent<Text>().color = new Color(1, 1, 1, 1);
            luckly.GetComponent<Button>().enabled = true;
        }
        else
        {
            luckly.GetComponent<Image>().color = new Color(1, 1, 1, 0.2f);
            luckly.transform.Find("Text").GetComponent<Text>().color = new Color(1, 1, 1, 0.2f);
            luckly.GetComponent<Button>().enabled = false;
        }
    }
}
