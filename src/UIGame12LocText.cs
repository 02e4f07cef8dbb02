/*
 * Fills this object's Text component with a string from LocManager. Every setter stores the key in
 * locID and refreshes at once, and OnEnable and Start refresh again. A null or empty lookup clears
 * the label.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 本地化文本
/// </summary>
public class UIGame12LocText : MonoBehaviour
{
    public int locID;
    public Game12TextKey locType;

    public void SetLocId(int id)
    {
        locID = id;
        RefreshText();
    }

    public void RefreshLocalized()
    {
        RefreshText();
    }
    public void RefreshText()
    {
        string text = string.Empty;
        // A locID of zero or below falls back to the locType field.
        if (locID > 0)
            text = LMMonoSingleton<LocManager>.GetInstance().GetText((Game12TextKey)locID);
        else
            text = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);
        if (text != null && text.Length > 0)
        {
            // "#" becomes a comma and "<br>" a newline before display.
            text = text.Replace("#", ",");
            this.GetComponent<Text>().text = text.Replace("<br>", "\n");
        }
        else
            this.GetComponent<Text>().text = string.Empty;
    }
    public void SetLocKeyValue(Game12TextKey type)
    {
        locID = (int)type;
        RefreshText();
    }
    public void ApplyLocKey(Game12TextKey type)
    {
        locID = (int)type;
        RefreshText();
    }
    private void OnEnable()
    {
        RefreshText();
    }
    public void SetLocIdInt(int ids)
    {
        locID = ids;
        RefreshText();
    }
    void Start()
    {
        RefreshText();
    }
}
