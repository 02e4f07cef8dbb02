/// <summary>
/// Numbers four card type values from 1 to 4, leaving zero unassigned.
/// </summary>
public enum CardType
{
	enCardType_FANGKUAI = 1,
	enCardType_HONGXIN,
	enCardType_MEIHUA,
	enCardType_HEITAO
}
