/*
 * Fills a rules popup's four title texts with localized strings, and closes the popup with a sound
 * when either close button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGame11Rule : MonoBehaviour
{
    [SerializeField]
    Button close;
    [SerializeField]
    Button close_v;
    [SerializeField]
    GameObject RenRoom, Root_h, Root_v;
    [SerializeField]
    Text title1;
    [SerializeField]
    Text title2;
    [SerializeField]
    Text title3;
    [SerializeField]
    Text title4;

    // MonoBehaviour
    void OnEnable()
    {
        // Both close buttons share one handler, so either one closes the same popup.
        close.onClick.AddListener(OnCloseClicked);
        close_v.onClick.AddListener(OnCloseClicked);
    }

    private void OnCloseClicked()
    {
        // The close sound plays first; the popup is then closed by its prefab key.
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(BanderskEvent.BANDERSK_UICLOSE));
        PageManager.ClosePopupByKey(PageManager.SaKongRulesPrefab);
    }

    void Update()
    {
    }

    void Start()
    {
        // This replaces any Inspector value with a scene lookup by name, which yields null if no
        // active object has that name.
        RenRoom = GameObject.Find("ButtonHoom");
        string title1Text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game11TextKey.Key_GAME11BDSK_RULE_TITLE1);
        string title2Text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game11TextKey.Key_GAME11BDSK_RULE_TITLE2);
        string title3Text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game11TextKey.Key_GAME11BDSK_RULE_TITLE3);
        string title4Text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game11TextKey.Key_GAME11BDSK_RULE_TITLE4);
        // Each {CM} placeholder becomes a comma, so "A{CM}B" is shown as "A,B".
        title1.text = title1Text.Replace("{CM}", ",");
        title2.text = title2Text.Replace("{CM}", ",");
        title3.text = title3Text.Replace("{CM}", ",");
        title4.text = title4Text.Replace("{CM}", ",");
    }
}
