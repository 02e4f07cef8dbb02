/// <summary>
/// Names four card suits with the values 1 to 4, so 0 matches no suit.
/// </summary>
public enum CardSuit
{
	enCardType_FANGKUAI  = 1,
	enCardType_HONGXIN	 = 2,
	enCardType_MEIHUA	 = 3,
	enCardType_HEITAO	 = 4,
}
