/*
 * Holds the serialized prefab references for the point game's pages and hands them out through one
 * getter per prefab, reached through the LMMonoSingleton base. The static helpers pass popup
 * opening and closing straight to PageManager, and wire a click callback to each item's button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace PointGame{
	public class UGUIHelper : LMMonoSingleton<UGUIHelper>
	{
		#region field
		public static string S_ROOMPAGE_POINTGAME = "PointGameRoomPage";

		#region CHAT
		[SerializeField] private GameObject m_PointGameChatPagePrefab;
		#endregion

		#region CONFIRM
		[SerializeField] private GameObject m_PointGameConfirmPagePrefab;
		#endregion

		#region HISTORY
		[SerializeField] private GameObject m_PointGameHistoryPagePrefab;
		#endregion

		#region JACKPOT
		[SerializeField] private GameObject m_PointGameJackpotPagePrefab;
		#endregion

		#region POINTGAME
		[SerializeField] private GameObject m_PointGamePagePrefab;
		#endregion

		#region PROFILE
		[SerializeField] private GameObject m_PointGameProfilePagePrefab;
		#endregion

		#region TOPTIP
		[SerializeField] private GameObject m_PointGameTopTipPagePrefab;
		#endregion

		#region RULES
		[SerializeField] private GameObject m_PointGameRulesPagePrefab;
		#endregion
		#endregion

		#region Prefab
		public GameObject GetPagePrefab()
		{
			return m_PointGamePagePrefab;
		}

		public GameObject GetChatPrefab()
		{
			return m_PointGameChatPagePrefab;
		}

		public GameObject GetConfirmPagePrefab()
		{
			return m_PointGameConfirmPagePrefab;
		}

		public GameObject GetHistoryPrefab()
		{
			return m_PointGameHistoryPagePrefab;
		}

		public GameObject GetJackpotPrefab()
		{
			return m_PointGameJackpotPagePrefab;
		}

		public GameObject GetProfilePagePrefab()
		{
			return m_PointGameProfilePagePrefab;
		}

		public GameObject GetTopTipPagePrefab()
		{
			return m_PointGameTopTipPagePrefab;
		}

		public GameObject GetRulesPrefab()
		{
			return m_PointGameRulesPagePrefab;
		}
		#endregion

		#region Method

		/// <summary>
		/// Returns whatever PageManager.OpenPopupAlt returns for the given prefab, with nothing
		/// added.
		/// </summary>
		public static GameObject CreateInstance(GameObject obj)
		{
			return PageManager.OpenPopupAlt(obj);
		}

		public static void ShowObjectName(GameObject obj)
		{
			// The popup key is read from obj.name, so a null obj throws before PageManager is
			// called.
			PageManager.ClosePopupByKey(obj.name);
		}

		/// <summary>Each item's button (an item without one is passed over) calls onClick with the item's index.</summary>
		public static void AddClickListeners(Component[] items, System.Action<int> onClick)
		{
			// A null array ends the loop at once, so no listeners are added.
			for (int i = 0; items != null && i < items.Length; i++)
			{
				Button button = items[i].GetComponent<Button>();
				if (button != null)
				{
					// The copy is needed because a C# for-loop variable is shared by all
					// iterations, so a lambda capturing i would see items.Length (for example 3)
					// on every click instead of 0, 1 or 2.
					int index = i;
					button.onClick.AddListener(() => onClick(index));
				}
			}
		}
		#endregion

	}
}
