/*
 * Drives a rules popup with two close buttons, both wired to one handler that plays a close sound
 * and closes the popup by its prefab key. Start, and again Refresh, fill three text labels with
 * localized strings, turning each {CM} placeholder into a comma.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGame10Rule : MonoBehaviour
{
    [SerializeField] private Button close;
    [SerializeField] private Button close_v;
    GameObject RenRoom;
    [SerializeField] private GameObject Root_h;
    [SerializeField] private GameObject Root_v;
    [SerializeField] private Text title1, title2, title3;
    void OnEnable()
    {
        // Both buttons share one handler, and RefreshOnDis and RemoveCloseListeners detach that
        // same delegate.
        close.onClick.AddListener(ClickBack);
        close_v.onClick.AddListener(ClickBack);
    }

    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find returns null when no active object has this name, leaving RenRoom null.
        RenRoom = GameObject.Find("ButtonHoom");
        string title1tring = LocManager.GetInstance().GetText(Game8TextKey.KEY_GAME10BDADuQ_TITLE1);
        string title2tring = LocManager.GetInstance().GetText(Game8TextKey.KEY_GAME10BDADuQ_TITLE2);
        string title3tring = LocManager.GetInstance().GetText(Game8TextKey.KEY_GAME10BDADuQ_TITLE3);
        // For example, "A{CM} B" becomes "A, B".
        title1.text = title1tring.Replace("{CM}", ",");
        title2.text = title2tring.Replace("{CM}", ",");
        title3.text = title3tring.Replace("{CM}", ",");
    }

    // Update is called once per frame
    void Update()
    {

    }

    void ClickBack()
    {
        // The sound name is looked up by id through LocManager before the popup is closed.
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds.BANDERADuQ_UICLOSE));
        PageManager.ClosePopupByKey(PageManager.BandarADuQRulesPrefab);
    }
    void Refresh()
    {
        // Repeats Start's steps, so calling it reloads the three texts from LocManager.
        RenRoom = GameObject.Find("ButtonHoom");
        string title1tring = LocManager.GetInstance().GetText(Game8TextKey.KEY_GAME10BDADuQ_TITLE1);
        string title2tring = LocManager.GetInstance().GetText(Game8TextKey.KEY_GAME10BDADuQ_TITLE2);
        string title3tring = LocManager.GetInstance().GetText(Game8TextKey.KEY_GAME10BDADuQ_TITLE3);
        title1.text = title1tring.Replace("{CM}", ",");
        title2.text = title2tring.Replace("{CM}", ",");
        title3.text = title3tring.Replace("{CM}", ",");
    }
    private void RefreshOff()
    {
    }
    private void RefreshOn()
    {
        // Adds the same two handlers that OnEnable adds.
        close.onClick.AddListener(ClickBack);
        close_v.onClick.AddListener(ClickBack);
    }
    private void RefreshOnDis()
    {
        // RemoveListener matches the ClickBack method group, which detaches the handler added by
        // OnEnable or RefreshOn.
        close.onClick.RemoveListener(ClickBack);
        close_v.onClick.RemoveListener(ClickBack);
    }
    private void RemoveCloseListeners()
    {
        close.onClick.RemoveListener(ClickBack);
        close_v.onClick.RemoveListener(ClickBack);
    }
    private void ClickClose()
    {
        // Follows the same steps as ClickBack.
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds.BANDERADuQ_UICLOSE));
        PageManager.ClosePopupByKey(PageManager.BandarADuQRulesPrefab);
    }
}
