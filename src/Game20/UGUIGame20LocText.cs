/*
 * Shows a localized string from LocManager in the Text component on the same GameObject. It
 * refreshes when the object is enabled and each time a setter changes locID.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game20
{
	public class UGUIGame20LocText : MonoBehaviour
	{
		public int locID;//指定loc的id，如果=0则使用LocID
		public Game20TextKey locType;

		void Start()
		{

		}
		public void SetLocIdFromType(Game20TextKey type)
		{
			locID = (int)type;
			UpdateText();
		}
		public void ReloadText()
		{
			UpdateText();
		}
		public void SetLocIdFromValue(Game20TextKey value)
		{
			locID = (int)value;
			UpdateText();
		}
		public void UpdateText()
		{
			//设置文字
			string tmpS = string.Empty;
			// Any locID of zero or below falls back to locType, so clearing locID switches to the
			// serialized key.
			if (locID > 0)
			{
				tmpS = LMMonoSingleton<LocManager>.GetInstance().GetText((Game20TextKey)locID);
			}
			else
			{
				tmpS = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);
			}

			if (tmpS != null && tmpS.Length > 0)
			{
				// Markers in the loaded string become a line break and a comma before display.
				tmpS = tmpS.Replace("<br>", "\n");
				tmpS = tmpS.Replace("{CM}", ",");
				if (this.GetComponent<Text>() != null)
				{
					this.GetComponent<Text>().text = tmpS;
				}
				else
				{
					Debug.Log("-------------loc error---------" + this.gameObject.name);
				}
			}
			else
			{
				// A null or empty lookup clears the shown text rather than keeping a stale string.
				if (this.GetComponent<Text>() != null)
				{
					this.GetComponent<Text>().text = string.Empty;
				}
			}
		}
		public void SetLocIdInt(int id)
		{
			locID = id;
			UpdateText();
		}
		public void SetLocIdAndRefresh(int id)
		{
			locID = id;
			UpdateText();
		}

		void OnEnable()
		{
			UpdateText();
		}
	}

}
