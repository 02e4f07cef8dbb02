using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The bank's transaction record popup (PageManager.BankRecordPagePath()). ShowRecordPanel shows
/// it and asks the server for the transactions of the place it was opened from.
/// </summary>
public class UIBankRecordPage : MonoBehaviour
{
    [SerializeField]
    private Button mCloseButton;
    [SerializeField]
    private GameObject mRecordRoot;

    private UIBankRecordPageWlClick.Operate mOperate = UIBankRecordPageWlClick.Operate.Lobby;

    public void ShowRecordPanel(UIBankRecordPageWlClick.Operate operate)
    {
        mOperate = operate;
        gameObject.SetActive(true);
        mRecordRoot.SetActive(true);
        if (mOperate == UIBankRecordPageWlClick.Operate.Lobby)
        {
            LMMonoSingleton<LobbyManager>.GetInstance().QueryTransAll(0);
        }
    }

    private void OnEnable()
    {
        mCloseButton.onClick.AddListener(OnCloseClick);
        // 22: the transactions' reply (TransAllEvent).
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(22, OnTransAll);
    }

    private void OnDisable()
    {
        mCloseButton.onClick.RemoveListener(OnCloseClick);
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(22, OnTransAll);
        }
    }

    /// <summary>
    /// The reply ends the wait that QueryTransAll opened.
    /// </summary>
    private void OnTransAll(int eventId, object param)
    {
        PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
    }

    private void OnCloseClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.ClosePage);
        PageManager.ClosePopupByKey(gameObject.name);
    }
}
