/*
 * Loads localized text from LocManager into the Text on the same object. A positive locID takes
 * priority over locType. The text is refreshed on enable, on start and whenever a key is set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIGame13LocText : MonoBehaviour
{
	public int locID;
	
	public Game13LocKeys locType;

	public void SetLocKey(Game13LocKeys key)
	{
		this.locID = (int)key;
		this.RefreshText();
	}

	public void SetLocId(int id)
	{
		this.locID = id;
		this.RefreshText();
	}
	
	public void RefreshText()
	{
		string text = string.Empty;
		if (this.locID > 0)
		{
			text = LMMonoSingleton<LocManager>.GetInstance().GetText((Game13LocKeys)this.locID);
		}
		else
		{
			text = LMMonoSingleton<LocManager>.GetInstance().GetText(this.locType);
		}
		// "<cm>" becomes a comma and "<br>" a newline; a null or empty result clears the label.
		if (text != null && text.Length > 0)
		{
			text = text.Replace("<cm>", ",");
			base.GetComponent<Text>().text = text.Replace("<br>", "\n");
		}
		else
		{
			base.GetComponent<Text>().text = string.Empty;
		}
	}
	
	private void OnEnable()
	{
		this.RefreshText();
	}

	private void Start()
	{
		this.RefreshText();
	}
}
