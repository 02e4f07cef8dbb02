using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    /// <summary>
    /// The roulette history page: one row per past round of the player (RouletteProto.GameHistory,
    /// the reply to sub 14), newest first, with the round, its kind, the stake, the payout and the
    /// table's title. The parent of Game12.UIGame12DataHistory.
    /// </summary>
    public class UIGame7DataHistory : UIGame7DataBase
    {
        [SerializeField]
        private GameObject mContent;
        [SerializeField]
        private GameObject mItemPrefab;

        public void Close()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Rebuilds the rows from a GameHistory array; anything else leaves the page empty.
        /// </summary>
        public void SetData(object data)
        {
            ClearData();
            RouletteProto.GameHistory[] rounds = data as RouletteProto.GameHistory[];
            if (rounds == null || mContent == null || mItemPrefab == null)
            {
                return;
            }
            for (int i = rounds.Length - 1; i >= 0; i--)
            {
                RouletteProto.GameHistory round = rounds[i];
                if (round == null)
                {
                    continue;
                }
                GameObject row = Instantiate(mItemPrefab, mContent.transform);
                row.SetActive(true);
                row.name = round.historyUniqueId.ToString();
                Text[] texts = row.GetComponentsInChildren<Text>(true);
                SetText(texts, 0, round.periode.ToString());
                SetText(texts, 1, round.type);
                SetText(texts, 2, CoinFormatter.MoneyMinus(round.amount));
                SetText(texts, 3, CoinFormatter.MoneyMinus(round.finalJetton));
                SetText(texts, 4, GetTableTitle(round.roomType));
            }
        }

        /// <summary>
        /// Removes every row.
        /// </summary>
        public new void ClearData()
        {
            if (mContent == null)
            {
                return;
            }
            for (int i = 0; i < mContent.transform.childCount; i++)
            {
                Destroy(mContent.transform.GetChild(i).gameObject);
            }
        }

        private static void SetText(Text[] texts, int index, string value)
        {
            if (index < texts.Length)
            {
                texts[index].text = value;
            }
        }

        /// <summary>
        /// roomType 2, 3 and 4 are the tables of 24, 36 and 50 numbers.
        /// </summary>
        private static string GetTableTitle(int roomType)
        {
            switch (roomType)
            {
                case 2:
                    return LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_LOBBY_TABLE_TITLE_24);
                case 3:
                    return LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_LOBBY_TABLE_TITLE_36);
                case 4:
                    return LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_LOBBY_TABLE_TITLE_50);
                default:
                    return string.Empty;
            }
        }
    }
}
