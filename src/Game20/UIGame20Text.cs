using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game20
{
	internal sealed partial class UIGame20Text : MonoBehaviour
	{
		#region -- 特別顯示文字 -----------------------
		/// <summary>
		/// 得獎文字
		/// </summary>
		[SerializeField]
		private Text m_SpecialTextForShowWin;
		/// <summary>
		/// Mask sized by SetSpecialText to the landscape win text's width.
		/// </summary>
		[SerializeField]
		private RectTransform m_SpecialTextMask;
		/// <summary>
		/// Portrait counterpart of the win text, set to the same string.
		/// </summary>
		[SerializeField]
		private Text m_SpecialTextForShowWinV;
		/// <summary>
		/// Mask sized by SetSpecialText to the portrait win text's width.
		/// </summary>
		[SerializeField]
		private RectTransform m_SpecialTextMaskV;
		#endregion

		#region -- Bet、Odds相關 ---------------------
		/// <summary>
		/// 遊戲唯一號碼
		/// </summary>
		[Header("Universal")]
		[SerializeField]
		private Text m_GameUniqueIdText;
		/// <summary>
		/// 房間ID
		/// </summary>
		[SerializeField]
		private Text m_GameRoomIDText;
		/// <summary>
		/// 總押注額
		/// </summary>
		[SerializeField]
		private Text m_GameTotalBetText;
		/// <summary>
		/// 開獎後總贏分數
		/// </summary>
		[SerializeField]
		private Text m_GameTotalWinText;
		/// <summary>
		/// 玩家押注的注額
		/// 所有如意押注總和，除以押注位置數，即為單一注額，此即為單一注額。
		/// </summary>
		[SerializeField]
		private Text m_GameOneBetText;
		/// <summary>
		/// 1~8倍率
		/// 順序要與  s2cEvent.SuperDragonDeluxeInfo.OddsTable.GameOddsData.Odds 相同
		/// </summary>
		[Tooltip("It must be same with enWinSuperDragonDeluxeType")]
		[SerializeField]
		private Text[] m_GameOddsTexts;
		#endregion

		#region -- 直式設計畫面呈現文字 ---------------------
		/// <summary>
		/// 遊戲唯一號碼
		/// </summary>
		[Space(5)]
		[SerializeField]
		private Text m_GameUniqueIdTextV;
		/// <summary>
		/// 房間ID
		/// </summary>
		[SerializeField]
		private Text m_GameRoomIDTextV;
		/// <summary>
		/// 總押注額
		/// </summary>
		[SerializeField]
		private Text m_GameTotalBetTextV;
		/// <summary>
		/// 開獎後總贏分數
		/// </summary>
		[SerializeField]
		private Text m_GameTotalWinTextV;
		/// <summary>
		/// 玩家押注的注額
		/// 所有如意押注總和，除以押注位置數，即為單一注額，此即為單一注額。
		/// </summary>
		[SerializeField]
		private Text m_GameOneBetTextV;
		/// <summary>
		/// 1~8倍率
		/// 順序要與  s2cEvent.SuperDragonDeluxeInfo.OddsTable.GameOddsData.Odds 相同
		/// </summary>
		[Tooltip("It must be same with enWinSuperDragonDeluxeType")]
		[SerializeField]
		private Text[] m_GameOddsTextsV;
		#endregion

		#region -- 免費遊戲專用 ----------------
		/// <summary>
		/// Both free-game texts count up from zero and then pulse. Their tweens share _tweenerLst
		/// with the total-win tweens.
		/// </summary>
		[Space(10)]
		[Header("Free Game")]
		/// <summary>
		/// 免費遊戲贏分
		/// </summary>
		[SerializeField]
		private Text m_FreeGameTotalWinText;

		/// <summary>
		/// 免費遊戲贏分
		/// </summary>
		[Space(5)]
		[SerializeField]
		private Text m_FreeGameTotalWinTextV;
		#endregion

		/// <summary>
		/// 增加金額的動態
		/// </summary>
		private List<Tweener> _tweenerLst = new List<Tweener>();
	}
}
