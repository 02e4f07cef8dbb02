using UnityEngine;

public class LastAmountManager : MonoBehaviour {

    [SerializeField]
    LastAmountAni[] localBouns;
    /// <summary>
    /// 数字 0-9
    /// </summary>
    [SerializeField]
    TextAnimationtest[] localBounS;

    int pos1;
    int[] pos2 = new int[] { -37, 34 };
    int[] pos3 = new int[] { -77, -2, 72 };
    int[] pos4 = new int[] { -113, -40, 35, 110 };


    int target = 12345;
    int mEndDigit; // the first digit that rolls reports the end
    bool isH = true;

    void Update()
    {
    }
    private void OnEnable()
    {
        // Only the first rolling digit's end event is observed as the end of the roll.
        localBouns[mEndDigit].AttachEndHandler(FinishJackPot);
    }

    private void OnDisable()
    {
        localBouns[mEndDigit].UnsubscribeEnd(FinishJackPot);
    }

    void Start()
    {

    }

    /// <summary>
    /// Stops all four digits and passes the stored target along before hiding.
    /// </summary>
    public void CompleteAndHide()
    {

        for (int i = 0; i < 4; i++)
        {
            localBouns[i].StopJump();
        }
        UIGame40Root.GetInstance().OnFinishJackPot(target);
        base.gameObject.SetActive(false);
    }

    void FinishJackPot()
    {
        UIGame40Root.GetInstance().OnFinishJackPot();
    }

    #region 2.0.1.6
    /// <summary>
    /// Pads both values to digitCount digits so digit i of last lines up with digit i of target, e.g.
    /// last 7, target 120, digitCount 4 gives "0007" and "0120".
    /// </summary>
    public void SetAmount(int digitCount = 4, int last = 0, int target = 9999)
    {
        this.target = target;
        // Equal totals skip the roll entirely and report completion at once, with no digit shown
        // or moved.
        if (last == target)
        {
            FinishJackPot();
            return;
        }
        char[] targetChar = target.ToString().PadLeft(digitCount, '0').ToCharArray();
        char[] lastChar = last.ToString().PadLeft(digitCount, '0').ToCharArray();
        // The end handler moves to the first digit that rolls; an unchanged digit never ends.
        localBouns[mEndDigit].UnsubscribeEnd(FinishJackPot);
        for (mEndDigit = 0; mEndDigit < digitCount - 1 && lastChar[mEndDigit] == targetChar[mEndDigit]; mEndDigit++) { }
        localBouns[mEndDigit].AttachEndHandler(FinishJackPot);
        // Hides every slot first so slots beyond digitCount stay hidden after a shorter layout.
        for (int i = 0; i < localBouns.Length; i++)
        {
            localBouns[i].SetVisible(false);
        }
        // The x offsets centre 1 to 4 digits; other digitCount values leave positions unchanged.
        switch (digitCount)
        {
            case 1:
                localBouns[0].SetTextX(pos1);
                break;
            case 2:
                localBouns[0].SetTextX(pos2[0]);
                localBouns[1].SetTextX(pos2[1]);
                break;
            case 3:
                localBouns[0].SetTextX(pos3[0]);
                localBouns[1].SetTextX(pos3[1]);
                localBouns[2].SetTextX(pos3[2]);
                break;
            case 4:
                localBouns[0].SetTextX(pos4[0]);//XPos
                localBouns[1].SetTextX(pos4[1]);
                localBouns[2].SetTextX(pos4[2]);
                localBouns[3].SetTextX(pos4[3]);
                break;
        }
        for (int i = 0; i < digitCount; i++)
        {
            // Only changed digits animate; unchanged ones just show their digit.
            if (lastChar[i] != targetChar[i])
            {
                localBouns[i].PlayFromTo(int.Parse(lastChar[i].ToString()), int.Parse(targetChar[i].ToString()));
            }
            else
            {
                localBouns[i].ShowNumber(int.Parse(targetChar[i].ToString()));
            }
        }
    }
    #endregion
}
