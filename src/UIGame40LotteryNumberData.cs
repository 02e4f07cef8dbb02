/*
 * Fills a lottery winning-numbers popup from a winNumber_Lottery message and closes it when a
 * button is pressed. The popup is laid out twice, once in obj/txtTital/close and once in
 * objS/txtTitalS/closeS, and every update is written to both sets the same way. ShowWinNumbers
 * sets the title, shows or hides the item at index 1, toggles items 2 to 12 from flags, then
 * passes the number to each item.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;

public class UIGame40LotteryNumberData : MonoBehaviour
{
    /// <summary>
    /// Indexed by position: 1 is the category row and 2 to 12 each map to one flag, while index 0
    /// is not touched here. It needs at least 13 entries, and objS needs at least as many as obj,
    /// because the final loop indexes both with the same i.
    /// </summary>
    [SerializeField] GameObject[] obj;
    [SerializeField] Text txtTital;
    [SerializeField] Button close;

    [SerializeField] GameObject[] objS;
    [SerializeField] Text txtTitalS;
    [SerializeField] Button closeS;
    void OnButtonClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds3.Lottery_CLICK));
        PageManager.ClosePopupByKey(PageManager.LotteryNumbarDataPrefab);
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Listeners are added here and removed in OnDisable, so repeated enable cycles do not stack
    /// duplicate handlers.
    /// </summary>
    void OnEnable()
    {
        close.onClick.AddListener(OnButtonClick);
        closeS.onClick.AddListener(OnButtonClick);
    }

    void OnDisable()
    {
        close.onClick.RemoveListener(OnButtonClick);
        closeS.onClick.RemoveListener(OnButtonClick);
    }

    public void ShowWinNumbers(winNumber_Lottery data)
    {
        txtTital.text = "Number:" + data.number1st;
        txtTitalS.text = "Number:" + data.number1st;
        // d3d3d2Specail is checked first, so it takes priority if d4d3d2 is also set; only this
        // branch passes the second and third numbers, with mode 1.
        if (data.d3d3d2Specail) 
        {
            obj[1].SetActive(true);
            obj[1].GetComponent<NumberDataItem>().Set(data.number1st, 1, data.number2st, data.number3st, 0);
            
            objS[1].SetActive(true);
            objS[1].GetComponent<NumberDataItem>().Set(data.number1st, 1, data.number2st, data.number3st, 0);

            // Replaces the title set above, so numbers 1234, 56 and 78 give "Number:1234/56/78".
            txtTital.text = "Number:" + data.number1st + "/" + data.number2st + "/" + data.number3st;
            txtTitalS.text = "Number:" + data.number1st + "/" + data.number2st + "/" + data.number3st;
        }
        else if (data.d4d3d2) 
        {
            obj[1].SetActive(true);
            obj[1].GetComponent<NumberDataItem>().Set(data.number1st, 0, string.Empty, string.Empty, 0);
            
            objS[1].SetActive(true);
            objS[1].GetComponent<NumberDataItem>().Set(data.number1st, 0, string.Empty, string.Empty, 0);
        }
        else 
        {
            obj[1].SetActive(false);
            objS[1].SetActive(false);
        }
        obj[2].SetActive(data.jitu);
        obj[3].SetActive(data.bebas);
        obj[4].SetActive(data.bebas2d);
        obj[5].SetActive(data.naga);
        obj[6].SetActive(data.shio);
        obj[7].SetActive(data.tepi);
        obj[8].SetActive(data.dasar);
        obj[9].SetActive(data.s5050);
        obj[10].SetActive(data.silangHomo);
        obj[11].SetActive(data.kembangKempis);
        obj[12].SetActive(data.kombinasi);
        
        objS[2].SetActive(data.jitu);
        objS[3].SetActive(data.bebas);
        objS[4].SetActive(data.bebas2d);
        objS[5].SetActive(data.naga);
        objS[6].SetActive(data.shio);
        objS[7].SetActive(data.tepi);
        objS[8].SetActive(data.dasar);
        objS[9].SetActive(data.s5050);
        objS[10].SetActive(data.silangHomo);
        objS[11].SetActive(data.kembangKempis);
        objS[12].SetActive(data.kombinasi);

        // Runs for every index from 2, whether or not that item was just hidden, and passes the
        // index as the item's mode.
        for (int i = 2; i < obj.Length; i++)
        {
            obj[i].GetComponent<NumberDataItem>().Set(data.number1st, i, string.Empty, string.Empty, data.shioWinBetType);
            objS[i].GetComponent<NumberDataItem>().Set(data.number1st, i, string.Empty, string.Empty, data.shioWinBetType);
        }
    }
}
