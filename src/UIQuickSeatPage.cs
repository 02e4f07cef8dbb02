using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Quick start popup of the game hall: the player picks a stake class, a table size and fast
/// tables (each may be left open), and the server seats him at a matching free seat (auto
/// sit-down, cmd 45). An open choice goes out as -1, as the back page's "any table" request does.
/// </summary>
public class UIQuickSeatPage : MonoBehaviour
{
    [SerializeField]
    private Button mOkButton;
    [SerializeField]
    private Button mCloseButton;
    /// <summary>
    /// One toggle per hall tab, smallest first: toggle i asks for room type i + 2 (RoomType).
    /// </summary>
    [SerializeField]
    private Toggle[] mRoomTypeToggles;
    /// <summary>
    /// Each toggle's GameObject name is its table size, e.g. "4".
    /// </summary>
    [SerializeField]
    private Toggle[] mPlayerCountToggles;
    [SerializeField]
    private Toggle mFastToggle;

    private string mGameID = string.Empty;

    public void OpenQuickSeatPage(string gameId)
    {
        mGameID = gameId;
        gameObject.SetActive(true);
    }

    private void OnEnable()
    {
        mOkButton.onClick.AddListener(OnOkClick);
        mCloseButton.onClick.AddListener(OnCloseClick);
    }

    private void OnDisable()
    {
        mOkButton.onClick.RemoveListener(OnOkClick);
        mCloseButton.onClick.RemoveListener(OnCloseClick);
    }

    private void OnOkClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.Button);
        int roomType = -1;
        for (int i = 0; i < mRoomTypeToggles.Length; i++)
        {
            if (mRoomTypeToggles[i] != null && mRoomTypeToggles[i].isOn)
            {
                roomType = i + (int)RoomType.enRoomType_Smallest;
                break;
            }
        }
        int playerCount = -1;
        for (int i = 0; i < mPlayerCountToggles.Length; i++)
        {
            if (mPlayerCountToggles[i] != null && mPlayerCountToggles[i].isOn && int.TryParse(mPlayerCountToggles[i].gameObject.name, out playerCount))
            {
                break;
            }
            playerCount = -1;
        }
        int isFast = (mFastToggle != null && mFastToggle.isOn) ? 1 : -1;
        LMMonoSingleton<LobbyManager>.GetInstance().RequestAutoSitDown(mGameID, roomType, playerCount, isFast);
        PageManager.ClosePopupByKey(PageManager.QuickSeatPagePrefab);
    }

    private void OnCloseClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.ClosePage);
        PageManager.ClosePopupByKey(PageManager.QuickSeatPagePrefab);
    }
}
