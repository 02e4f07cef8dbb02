using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A label of the Domino screens whose text comes from the Domino text table (LocKeys2). It looks
/// its key up again each time it is shown.
/// </summary>
public class UGUIGame5LocText : MonoBehaviour
{
    public LocKeys2 locType;

    public void SetLoc(LocKeys2 key)
    {
        locType = key;
        Refresh();
    }

    public void Refresh()
    {
        Text label = GetComponent<Text>();
        if (label == null)
        {
            Debug.Log("-------------loc error---------" + gameObject.name);
            return;
        }
        string str = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);
        // Stored text holds markers for line breaks and commas.
        label.text = string.IsNullOrEmpty(str) ? string.Empty : str.Replace("<br>", "\n").Replace("{CM}", ",");
    }

    private void OnEnable()
    {
        Refresh();
    }
}
