using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    /// <summary>
    /// A roulette data page of one value per bet kind: the payout page (odds) and, as the second
    /// copy under UIGame7DataBase, the limit page (stakes). SetData takes the list of values in the
    /// order of the page's texts.
    /// </summary>
    public class UIGame7DataPayout : UIGame7DataBase
    {
        [SerializeField]
        private Text[] m_ValueTexts;

        public void Close()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Writes each value into the text of the same index (stakes as GetKg gives them); texts
        /// without a value are emptied. Anything that is not a list clears the page.
        /// </summary>
        public void SetData(object data)
        {
            IList values = data as IList;
            for (int i = 0; i < m_ValueTexts.Length; i++)
            {
                if (m_ValueTexts[i] == null)
                {
                    continue;
                }
                object value = values != null && i < values.Count ? values[i] : null;
                if (value == null)
                {
                    m_ValueTexts[i].text = string.Empty;
                }
                else if (value is long || value is int)
                {
                    m_ValueTexts[i].text = UIGame7Config.GetKg(System.Convert.ToInt64(value));
                }
                else
                {
                    m_ValueTexts[i].text = value.ToString();
                }
            }
        }
    }
}
