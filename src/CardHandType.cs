/// <summary>
/// Names card hand types, from CT_INVALID at zero up to CT_1DOUBLE_WIN and CT_2DOUBLE_WIN.
/// </summary>
public enum CardHandType
{
	CT_INVALID,
	CT_SINGLE,
	CT_1DOUBLE,
	CT_2DOUBLE,
	CT_3T,
	CT_5STRAIGHT,
	CT_5FLUSH,
	CT_3T_1DOUBLE,
	CT_4T_SINGLE,
	CT_5STRAIGHT_FLUSH,
	CT_5STRAIGHT_FLUSH_RROYAL,
	CT_1DOUBLE_WIN,
	CT_2DOUBLE_WIN
}
