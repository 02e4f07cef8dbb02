/*
 * While enabled, wires two choice buttons and a close button to a UILotteryPage. The choice
 * buttons switch the page's number type between 0 and 1 and toggle each button's ImageCheck child
 * as a radio-style mark. The close button calls SetAllHappyPanle on the page.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILotteryLiveInit : MonoBehaviour {

    [SerializeField]
    private UILotteryPage lp;
    [SerializeField]
    private Button cn1;
    [SerializeField]
    private Button cn2;
    [SerializeField]
    private Button close;

    private bool isStart;

    #region 2.0.1.3 监听
    private void OnEnable()
    {
        isStart = false;
        cn1.onClick.AddListener(OnCN1);
        cn2.onClick.AddListener(OnCN2);
        close.onClick.AddListener(OnClose);
    }

    void Update()
    {
        // Setup runs once on the first Update after each enable, so every re-enable resets the
        // page to type 0 with the first button checked and its area names passed in again.
        if (!isStart)
        {
            isStart = true;
            lp.InitNumberType(0);
            cn1.transform.Find("ImageCheck").gameObject.SetActive(true);
            cn2.transform.Find("ImageCheck").gameObject.SetActive(false);
            SetLotteryPage();
        }
    }

    void Start () {
	}

    #endregion


    #region 2.0.1.6
    void OnCN1()
    {
        cn1.transform.Find("ImageCheck").gameObject.SetActive(true);
        cn2.transform.Find("ImageCheck").gameObject.SetActive(false);
        lp.SetNumberType(0);
    }


    #endregion

    void SetLotteryPage()
    {
        lp.SetAreaName(cn1.transform.Find("Text").GetComponent<Text>(), cn2.transform.Find("Text").GetComponent<Text>());
    }

    void OnCN2()
    {
        cn1.transform.Find("ImageCheck").gameObject.SetActive(false);
        cn2.transform.Find("ImageCheck").gameObject.SetActive(true);
        lp.SetNumberType(1);
    }

    void OnDisable()
    {
        cn1.onClick.RemoveListener(OnCN1);
        cn2.onClick.RemoveListener(OnCN2);
        close.onClick.RemoveListener(OnClose);
    }

    void OnClose()
    {
        lp.SetAllHappyPanle();
    }
}
