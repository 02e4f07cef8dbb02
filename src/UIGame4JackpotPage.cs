/*
 * Jackpot popup that shows four hand-type payout multipliers from room info and closes itself
 * through its button. The close listener is attached only while the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGame4JackpotPage : MonoBehaviour
{
    //关闭按钮
    [SerializeField]
	private Button mCloseButton;

    //文本框数组（奖池倍率
    [SerializeField]
    private Text[] mTimesValuesWord;


    #region 内部函数

    //UI按钮响应
    void _OnCloseButton()
    {
        //添加点击播放音效
        SoundManager.GetInstance().PlaySound(SoundIds4.PopUpClose);
        PageManager.ClosePopupByKey(PageManager.Game4JackpotPagePrefab);
    }


    //设置奖池倍率
    public void _SetupJackpotInfo(ClientProto.FixRoomTexasInfo poolInfo)
    {
        if (poolInfo == null)
        {
            return;
        }

        // Needs at least four labels, ordered royal flush to full house; a multiplier of 500
        // displays as "= 500x".
        mTimesValuesWord[0].text = "= " + poolInfo.royalFlushTimes + "x";
        mTimesValuesWord[1].text = "= " + poolInfo.straightFlushTimes + "x";
        mTimesValuesWord[2].text = "= " + poolInfo.fourKindTimes + "x";
        mTimesValuesWord[3].text = "= " + poolInfo.fullHouseTimes + "x";
    }
    #endregion

    #region UNITY

    //游戏开始时
    private void Start()
    {
        
    }

    //OnEnable
    void OnEnable()
    {
        //添加按钮响应事件
        mCloseButton.onClick.AddListener(_OnCloseButton);
    }

    //OnDisable
    void OnDisable()
    {
        // Pairs with the add in OnEnable, so re-enabling the popup does not register the handler
        // twice.
        mCloseButton.onClick.RemoveListener(_OnCloseButton);
    }

    void OnDestroy()
    {
        
    }

    #endregion
}
