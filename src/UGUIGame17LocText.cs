/*
 * Fills the Text component on this GameObject with a string from the LocManager singleton. A
 * positive locID picks the entry, and otherwise locType does. Refresh runs on every enable and
 * after each setter stores a new id, so the label shows the entry for the last id set. UpdateText
 * performs the same lookup and substitutions as Refresh.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UGUIGame17LocText : UnityEngine.MonoBehaviour
{
    public int locID;
    public Game17TextKey locType;

    void Start()
    {
    }

    public void UpdateText()
    {
        string str = string.Empty;
        // Zero or below falls back to locType, so a key passed to SetKey whose numeric value is
        // not positive shows the locType entry instead.
        if (this.locID > 0)
        {
            str = LMMonoSingleton<LocManager>.GetInstance().GetText((Game17TextKey) this.locID);
        }
        else
        {
            str = LMMonoSingleton<LocManager>.GetInstance().GetText(this.locType);
        }
        if ((str != null) && (str.Length > 0))
        {
            // For example, "A{CM}B<br>C" is shown as "A,B" with "C" on the next line.
            str = str.Replace("<br>", "\n");
            str = str.Replace("{CM}", ",");
            if (base.GetComponent<Text>() != null)
            {
                base.GetComponent<Text>().text = str;
            }
            else
            {
                Debug.Log("-------------loc error---------" + base.gameObject.name);
            }
        }
        else
        {
            // A null or empty lookup clears the label instead of keeping the previous text.
            base.GetComponent<Text>().text = string.Empty;
        }
    }

    public void SetKey(Game17TextKey a)
    {
        this.locID = (int) a;
        this.Refresh();
    }

    public void SetId(int a)
    {
        this.locID = a;
        this.Refresh();
    }

    public void Refresh()
    {
        string str = string.Empty;
        if (this.locID > 0)
        {
            str = LMMonoSingleton<LocManager>.GetInstance().GetText((Game17TextKey) this.locID);
        }
        else
        {
            str = LMMonoSingleton<LocManager>.GetInstance().GetText(this.locType);
        }
        if ((str != null) && (str.Length > 0))
        {
            str = str.Replace("<br>", "\n");
            str = str.Replace("{CM}", ",");
            if (base.GetComponent<Text>() != null)
            {
                base.GetComponent<Text>().text = str;
            }
            else
            {
                Debug.Log("-------------loc error---------" + base.gameObject.name);
            }
        }
        else
        {
            base.GetComponent<Text>().text = string.Empty;
        }
    }

    private void OnEnable()
    {
        // Repeats the lookup on each activation, so the label picks up whatever LocManager returns
        // at that moment.
        this.Refresh();
    }

    public void SetIdAndRefresh(int id)
    {
        this.locID = id;
        this.Refresh();
    }

    public void SetKeyAndRefresh(Game17TextKey key)
    {
        this.locID = (int) key;
        this.Refresh();
    }
}
