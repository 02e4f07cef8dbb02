/*
 * A row in the history list that shows one entry's time and toggles a selection highlight, which
 * the parent page drives by hiding every row before showing one.
 */
using ClientProto;
using TexaspokerProto;
using UnityEngine;
using UnityEngine.UI;

public class UIHistoryPageItem : MonoBehaviour
{
    [SerializeField]
    private Text mDateText;
    [SerializeField]
    private Image mSelectImage;
    void Start()
    {
    }

    public void SetHistoryDate(string content)
    {
        GameHistory data = JsonUtility.FromJson<GameHistory>(content);
        // time is taken as seconds, cast to int, added to 1970-01-01, then shifted by a fixed 7
        // hours before formatting, so 3600 shows as 08:00.
        int serverTimestamp = (int)data.time;
        System.DateTime startTime = new System.DateTime(1970, 1, 1);
        startTime = startTime.AddSeconds(serverTimestamp);
        startTime = startTime.AddHours(7);
        mDateText.text = startTime.ToString("yyyy-MM-dd  HH:mm");
    }

    public void ShowSelection()
    {
        mSelectImage.gameObject.SetActive(true);
    }

    private void OnDestroy()
    {
        mDateText = null;
        mSelectImage = null;
    }

    private void OnDisable()
    {

    }

    void OnEnable()
    {

    }

    public void HideSelection()
    {
        mSelectImage.gameObject.SetActive(false);
    }
}
