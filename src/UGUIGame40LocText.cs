/*
 * Shows a localized string from the LocManager singleton in the Text component on the same object,
 * refreshing on Start, on each OnEnable and whenever the id changes. A positive locID takes
 * precedence over locType. "<br>" tags become newlines, and a null or empty result clears the
 * text.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class UGUIGame40LocText : MonoBehaviour
{
	public int locID;

	public GameTextKey locType;

	public void UpdateDisplayedText()
	{
		string sVal = string.Empty;
		if (locID > 0)
		{
			sVal = LMMonoSingleton<LocManager>.GetInstance().GetText((GameTextKey)locID);
		}
		else
		{
			sVal = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);
		}
		if (sVal != null && sVal.Length > 0)
		{
			GetComponent<Text>().text = sVal.Replace("<br>", "\n");
		}
		else
		{
			GetComponent<Text>().text = string.Empty;
		}
	}

	private void Start()
	{
		RefreshText();
	}

	private void OnEnable()
	{
		RefreshText();
	}

	public void SetLocId(int id)
	{
		locID = id;
		RefreshText();
	}

	public void ChangeLocId(int id)
	{
		locID = id;
		RefreshText();
	}

	public void RefreshText()
	{
		string sVal = string.Empty;
		// An id of 0 or below, such as the default 0, falls back to looking up locType.
		if (locID > 0)
		{
			sVal = LMMonoSingleton<LocManager>.GetInstance().GetText((GameTextKey)locID);
		}
		else
		{
			sVal = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);
		}
		if (sVal != null && sVal.Length > 0)
		{
			GetComponent<Text>().text = sVal.Replace("<br>", "\n");
		}
		else
		{
			GetComponent<Text>().text = string.Empty;
		}
	}

	public void SetLocType(GameTextKey type)
	{
		// Storing the key in locID rather than locType means it is used only if its integer value
		// is positive.
		locID = (int)type;
		RefreshText();
	}

	public void ApplyLocType(GameTextKey type)
	{
		locID = (int)type;
		RefreshText();
	}
}
