/*
 * Fills the sibling UI Text with a localized string fetched from the LocManager singleton. The key
 * is locID cast to LocKeysLorvivio when it is above zero, otherwise locType. Text refreshes on
 * enable and whenever a setter changes locID, and a null or empty result clears the Text.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Lorvivio
{
	public class UGUIGame18LocText : MonoBehaviour
	{
		/// <summary>
		/// Zero or negative means locType is used instead.
		/// </summary>
		public int locID;
		public LocKeysLorvivio locType;
		public void SetLocalizedText()
		{
			string locText = string.Empty;
			if(this.locID>0){ locText = LMMonoSingleton<LocManager>.GetInstance().GetText((LocKeysLorvivio)this.locID); }
			else{ locText = LMMonoSingleton<LocManager>.GetInstance().GetText(this.locType); }
			
			if(locText!=null&&locText.Length>0){
				// Turns the markers into a newline and a comma, so "A<br>B{CM}C" becomes "A",
				// newline, "B,C".
				locText = locText.Replace("<br>","\n");
				locText = locText.Replace("{CM}",",");
				
				if(this.GetComponent<Text>()!=null){this.GetComponent<Text>().text = locText;}
				else{Debug.Log("-------------loc error---------"+this.gameObject.name);}
			}else{
				this.GetComponent<Text>().text = string.Empty;
			}
		}
		public UGUIGame18LocText ()
		{
		}
		public void SetLocKey( LocKeysLorvivio locKey )
		{
			this.locID = (int)locKey;
			RefreshText ();
		}

		public void AssignLocKey( LocKeysLorvivio locKey )
		{
			this.locID = (int)locKey;
			RefreshText ();
		}

		/// <summary>
		/// Same lookup as SetLocalizedText; every setter below calls this right after writing
		/// locID.
		/// </summary>
		public void RefreshText ()
		{
			string locText = string.Empty;
			if(this.locID>0){ locText = LMMonoSingleton<LocManager>.GetInstance().GetText((LocKeysLorvivio)this.locID); }
			else{ locText = LMMonoSingleton<LocManager>.GetInstance().GetText(this.locType); }
			
			if(locText!=null&&locText.Length>0){
				locText = locText.Replace("<br>","\n");
				locText = locText.Replace("{CM}",",");
				
				if(this.GetComponent<Text>()!=null){this.GetComponent<Text>().text = locText;}
				else{Debug.Log("-------------loc error---------"+this.gameObject.name);}
			}else{
				this.GetComponent<Text>().text = string.Empty;
			}
		}

		void Start ()
		{

		}

		/// <summary>
		/// Re-fetches on each enable, so the Text follows the current locID.
		/// </summary>
		private void OnEnable(){
			RefreshText();
		}

		public void SetLocId( int locId )
		{
			this.locID = locId;
			RefreshText ();
		}

		public void AssignLocId( int locId )
		{
			this.locID = locId;
			RefreshText ();
		}
	}
}
