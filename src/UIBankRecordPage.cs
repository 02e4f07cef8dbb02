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
    }

    private void OnDisable()
    {
        mCloseButton.onClick.RemoveListener(OnCloseClick);
    }

    private void OnCloseClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.ClosePage);
        PageManager.ClosePopupByKey(gameObject.name);
    }
}
