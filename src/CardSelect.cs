/// <summary>
/// Numbers card selection values upward from 1 to 6, so no member equals zero.
/// </summary>
public enum CardSelect
{
	enCardSelect_FANGKUAI = 1,
	enCardSelect_HONGXIN,
	enCardSelect_MEIHUA,
	enCardSelect_HEITAO,
	enCardSelect_BLACK,
	enCardSelect_RED
}
