/// <summary>
/// Names menu tabs, with CloseAll at zero before History, Rule, Record and Payment.
/// </summary>
internal enum MenuTab
{
	CloseAll,
	History,
	Rule,
	Record,
	Payment
}
