using UnityEngine;
using UnityEngine.UI;
namespace Game19
{
    public class UGUIGame19LocText : MonoBehaviour
	{
		/// <summary>
		/// Numeric key. Any value above zero overrides locType at lookup; zero or below falls back
		/// to locType.
		/// </summary>
		public int locID;
		public LocKeysGame19 locType;

        /// <summary>
        /// The enum is stored as its integer, so it wins over locType on the next lookup if its
        /// value is above zero.
        /// </summary>
        public void SetTextKey(LocKeysGame19 _LocId)
		{
			locID = (int)_LocId;
			RefreshText ();
		}

		public void AssignTextKey (LocKeysGame19 key)
		{
			locID = (int)key;
			RefreshText ();
		}

		/// <summary>
		/// Refreshing on enable picks up a key or language that changed while the object was
		/// inactive.
		/// </summary>
		void OnEnable ()
		{
			RefreshText ();
		}

		void Start ()
		{
		}
		
        public void SetLocId(int _LocId)
        {
			locID = _LocId;
			RefreshText ();
        }


        /// <summary>
        /// Re-runs the lookup so the shown text follows the current language.
        /// </summary>
        private void OnLanguageChanged()
        {
			RefreshText ();
        }		



        private void UpdateString()
        {
        }

        public void AssignLocId (int _LocId)
		{
			locID = _LocId;
			RefreshText ();
		}
		
		public void ApplyLocalizedText ()
		{
			string tmp = string.Empty;
			// For example, locID 0 or -3 looks up locType, while locID 7 looks up key 7.
			if (0 < locID)
            {
                tmp = LMMonoSingleton<LocManager>.GetInstance().GetText((LocKeysGame19)locID);
            }
            else
            {
                tmp = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);
            }
            
            if (tmp != null && tmp.Length > 0)
            {

				// Stored strings mark line breaks with <br>, and each one becomes a newline here.
				tmp = tmp.Replace ("<br>", "\n");

				// Each {CM} token becomes a literal comma.
				tmp = tmp.Replace ("{CM}", ",");
				if (GetComponent<Text>() != null)
					GetComponent<Text>().text = tmp;
				else
					Debug.Log ("-------------loc error---------" + gameObject.name);
            }
			else
			GetComponent<Text>().text = string.Empty;
		}
		
		/// <summary>
		/// Every setter and OnEnable call this method. It does the same lookup and substitution as
		/// ApplyLocalizedText.
		/// </summary>
		public void RefreshText ()
		{
			string tmp = string.Empty;
			if (0 < locID)
            {
                tmp = LMMonoSingleton<LocManager>.GetInstance().GetText((LocKeysGame19)locID);
            }
            else
            {
                tmp = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);
            }
            
            if (tmp != null && tmp.Length > 0)
            {

				tmp = tmp.Replace ("<br>", "\n");

				tmp = tmp.Replace ("{CM}", ",");
				if (GetComponent<Text>() != null)
					GetComponent<Text>().text = tmp;
				else
					Debug.Log ("-------------loc error---------" + gameObject.name);
            }
			else
			GetComponent<Text>().text = string.Empty;
		}
	}
}
