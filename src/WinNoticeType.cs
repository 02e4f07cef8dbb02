/// <summary>
/// Numbers win notice kinds from 1 to 8, covering no side pot, side pot, split and big chip cases.
/// </summary>
public enum WinNoticeType
{
	enwinNoticeType_NoSidePotWin = 1,
	enwinNoticeType_NoSidePotSplitWin,
	enwinNoticeType_BigChipWin,
	enwinNoticeType_SidePotWin,
	enwinNoticeType_SldePotSplitWin,
	enwinNoticeType_HaveSidePotWin,
	enwinNoticeType_HaveSidePotSplitMainWin,
	enwinNoticeType_SidePotOnlyOne
}
