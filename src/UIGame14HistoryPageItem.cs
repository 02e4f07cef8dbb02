/*
 * Drives one row of a game history list by toggling its selection highlight and showing a record's
 * time parsed from JSON. The Mark and Json methods only forward to the plain ones.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIGame14HistoryPageItem : MonoBehaviour
{
    [SerializeField]
    private Image mSelectImage;
    [SerializeField]
    private Text mDateText;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowSelected()
    {
        mSelectImage.gameObject.SetActive(true);
    }

    public void ApplyHistoryDate(string data)
    {
        Big2Proto.GameHistory history = JsonUtility.FromJson<Big2Proto.GameHistory>(data);
        DateTime dateTime = new DateTime(1970, 1, 1);
        // history.time is read as seconds from the 1970-01-01 epoch, so a time of 0 yields
        // midnight on 1 January 1970.
        dateTime = dateTime.AddSeconds(history.time);
        // A fixed seven-hour shift is added instead of using the device time zone, so a time of 0
        // shows as "01-01    07:00".
        dateTime = dateTime.AddHours(7);
        mDateText.text = dateTime.ToString("MM-dd    HH:mm");
    }

    public void HideSelected()
    {
        mSelectImage.gameObject.SetActive(false);
    }

    public void ShowSelectedMark()
    {
        ShowSelected();
    }

    public void ApplyHistoryDateJson(string data)
    {
        ApplyHistoryDate(data);
    }

    public void HideSelectedMark()
    {
        HideSelected();
    }
}
