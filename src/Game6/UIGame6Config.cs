/*
 * Maps numeric card codes to a rank, a suit number and a tint, renders suit-lettered card strings
 * as symbol text joined by dashes, and holds tween timings, tip texts and prefab paths for the
 * Game6 UI. The history page path follows the login orientation flag on each read, but the prefab
 * list captures it once, when the class is first initialized.
 */
using System;
using UnityEngine;
namespace Game6
{
	public class UIGame6Config : MonoBehaviour
	{
		/// <summary>
		/// Four blocks of thirteen codes start at 1, 17, 33 and 49, and rank is the code minus 0,
		/// 16, 32 or 48, so 20 gives rank 4, suit 4 and red. Codes 65 and 66 give rank -1 with
		/// suits 6 and 5; any other code, such as 14 or 0, gives -1 for both with white.
		/// </summary>
		public static void GetCardDisplayInfo(int code, out int rank, out int suit, out Color color)
		{
			if (code >= 1 && code <= 13)
			{
				rank = code;
				suit = 2;
				color = Color.red;
			}
			else if (code >= 17 && code <= 29)
			{
				rank = code - 16;
				suit = 4;
				color = Color.red;
			}
			else if (code >= 33 && code <= 45)
			{
				rank = code - 32;
				suit = 1;
				color = Color.blue;
			}
			else if (code >= 49 && code <= 61)
			{
				rank = code - 48;
				suit = 3;
				color = Color.blue;
			}
			else if (code == 65)
			{
				rank = -1;
				suit = 6;
				color = Color.white;
			}
			else if (code == 66)
			{
				rank = -1;
				suit = 5;
				color = Color.white;
			}
			else
			{
				rank = -1;
				suit = -1;
				color = Color.white;
			}
		}
		public static readonly float TWEEN_JPTEXT_TIME = 0.5f;
		public static readonly float TWEEN_JAPPY_TIME_ALL = 9f;
		public static readonly float TWEEN_PLAY_TIME = 0.5f;
		public static readonly float TWEEN_COUNT_JUMP_TIME = 0.5f;
		public static readonly float TWEEN_FLASHING_TIME_IMG = 0.1f;
		public static readonly float TWEEN_FLASHING_TIME_TEXT = 0.2f;
		public static readonly float TWEEN_SHOWCARD_TIME = 0.15f;
		public static readonly float TWEEN_JAPPY_COUNT = 2f;
		public static readonly float TWEEN_BUTTON_FLY_TIME = 1f;
		public static readonly float TWEEN_SELECT_WITE_TIME = 0.4f;
		public static readonly string TIPS_NO_LEAVE_CHIPS = "The game is not over yet or There are still chips not taken out";
		public static readonly string TIPS_DAY_FIRST_IN_ROOM = "Cash/Chips: 10/1 in this room";
		public static readonly string S_GAME6_TIPSPAGE = "Prefabs/Game6/Game6TipsPage";
		public static readonly string S_GAME6_EDITFULPAGE = "Prefabs/Game6/Game6EditFULPage";
		public static readonly string S_GAME6_CHIPSPAGE = "Prefabs/Game6/Game6BuyChipsPage";
		public static readonly string S_GAME6_TISHIPAGE = "Prefabs/Game6/Game6TishiPage";
		public static readonly string S_GAME6_RULERPAGE = "Prefabs/Game6/Game6RulesPage";
		/// <summary>
		/// Static initializers run in textual order, so the readonly paths above are already set
		/// here; the history entry is read through the property only once, so later orientation
		/// changes leave this array unchanged.
		/// </summary>
		public static string[] S_GAME6_PREFABS = new string[]
		{
			UIGame6Config.S_GAME6_TIPSPAGE,
			UIGame6Config.S_GAME6_EDITFULPAGE,
			UIGame6Config.S_GAME6_CHIPSPAGE,
			UIGame6Config.S_GAME6_HISTORYPAGE,
			UIGame6Config.S_GAME6_TISHIPAGE,
			UIGame6Config.S_GAME6_RULERPAGE
		};
		/// <summary>
		/// The formatters index this array as 0 for D, 1 for H, 2 for C and 3 for S.
		/// </summary>
		public static string[] CARD_TYPE_SHOW = new string[]
		{
			"♦",
			"♥",
			"♣",
			"♠"
		};
		/// <summary>
		/// Rechecks LoginManager.IsVerticalMode on every call.
		/// </summary>
		public static string GetHistoryPagePath()
		{
			string result;
			if (LoginManager.IsVerticalMode)
			{
				result = "Prefabs/Special/Game6HistoryPageVertical";
			}
			else
			{
				result = "Prefabs/Game6/Game6HistoryPage";
			}
			return result;
		}
		public static string S_GAME6_HISTORYPAGE
		{
			get
			{
				return UIGame6Config.GetHistoryPagePath();
			}
		}
		/// <summary>
		/// Uses the same mapping as GetCardDisplayInfo, with the code in a, rank in b, suit number
		/// in c and colour in d.
		/// </summary>
		public static void GetSportModeImage(int a, out int b, out int c, out Color d)
		{
			if (a >= 1 && a <= 13)
			{
				b = a;
				c = 2;
				d = Color.red;
			}
			else if (a >= 17 && a <= 29)
			{
				b = a - 16;
				c = 4;
				d = Color.red;
			}
			else if (a >= 33 && a <= 45)
			{
				b = a - 32;
				c = 1;
				d = Color.blue;
			}
			else if (a >= 49 && a <= 61)
			{
				b = a - 48;
				c = 3;
				d = Color.blue;
			}
			else if (a == 65)
			{
				b = -1;
				c = 6;
				d = Color.white;
			}
			else if (a == 66)
			{
				b = -1;
				c = 5;
				d = Color.white;
			}
			else
			{
				b = -1;
				c = -1;
				d = Color.white;
			}
		}
		/// <summary>
		/// Each non-empty entry keeps only its first character, placed after the symbol for its
		/// last letter, so "KH" becomes "♥K". Entries without a known suit letter pass through
		/// whole, and a null array gives an empty string.
		/// </summary>
		public static string FormatCardList(string[] cards)
		{
			string text = string.Empty;
			if (cards == null)
			{
				return string.Empty;
			}
			for (int i = 0; i < cards.Length; i++)
			{
				if (!string.IsNullOrEmpty(cards[i]))
				{
					if (cards[i].EndsWith("H"))
					{
						text = text + UIGame6Config.CARD_TYPE_SHOW[1] + cards[i].Remove(1) + "-";
					}
					else if (cards[i].EndsWith("C"))
					{
						text = text + UIGame6Config.CARD_TYPE_SHOW[2] + cards[i].Remove(1) + "-";
					}
					else if (cards[i].EndsWith("D"))
					{
						text = text + UIGame6Config.CARD_TYPE_SHOW[0] + cards[i].Remove(1) + "-";
					}
					else if (cards[i].EndsWith("S"))
					{
						text = text + UIGame6Config.CARD_TYPE_SHOW[3] + cards[i].Remove(1) + "-";
					}
					else
					{
						text = text + cards[i] + "-";
					}
				}
			}
			// A lone 0 stands for ten, so "0S" ends as "♠10". The replace covers the whole text,
			// including unmatched entries.
			text = text.Replace("0", "10");
			// Removes the separator left after the last entry.
			text = text.TrimEnd(new char[]
			{
				'-'
			});
			return text;
		}
		/// <summary>
		/// Gives the same text as FormatCardList for the same input.
		/// </summary>
		public static string GetPokerString(string[] a)
		{
			string text = string.Empty;
			if (a == null)
			{
				return string.Empty;
			}
			for (int i = 0; i < a.Length; i++)
			{
				if (!string.IsNullOrEmpty(a[i]))
				{
					if (a[i].EndsWith("H"))
					{
						text = text + UIGame6Config.CARD_TYPE_SHOW[1] + a[i].Remove(1) + "-";
					}
					else if (a[i].EndsWith("C"))
					{
						text = text + UIGame6Config.CARD_TYPE_SHOW[2] + a[i].Remove(1) + "-";
					}
					else if (a[i].EndsWith("D"))
					{
						text = text + UIGame6Config.CARD_TYPE_SHOW[0] + a[i].Remove(1) + "-";
					}
					else if (a[i].EndsWith("S"))
					{
						text = text + UIGame6Config.CARD_TYPE_SHOW[3] + a[i].Remove(1) + "-";
					}
					else
					{
						text = text + a[i] + "-";
					}
				}
			}
			text = text.Replace("0", "10");
			text = text.TrimEnd(new char[]
			{
				'-'
			});
			return text;
		}
		public delegate void CountJumpDelegate();
	}
}
