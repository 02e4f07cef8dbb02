using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A label of the common text table (LocKeys) on the same object's Text. It reads its text when
/// shown, and again when the settings page changes the language (UpdateText).
/// </summary>
public class UGUILocText : MonoBehaviour
{
    /// <summary>
    /// A positive id wins over locType.
    /// </summary>
    public int locID;
    public LocKeys locType;

    private void OnEnable()
    {
        UpdateText();
    }

    public void UpdateText()
    {
        Text label = GetComponent<Text>();
        if (label == null)
        {
            Debug.Log("-------------loc error---------" + gameObject.name);
            return;
        }
        string str = LMMonoSingleton<LocManager>.GetInstance().GetText(locID > 0 ? (LocKeys)locID : locType);
        // Stored texts mark line breaks and commas; an empty lookup clears the label.
        label.text = string.IsNullOrEmpty(str) ? string.Empty : str.Replace("<br>", "\n").Replace("{CM}", ",");
    }
}
