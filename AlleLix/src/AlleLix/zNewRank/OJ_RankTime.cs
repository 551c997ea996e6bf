namespace AlleLix.zNewRank
{
	/// <summary>
	/// Texts of the TabView panel under scNewRank's names: time to the ranking reset, time to the
	/// next gift and the gifts left.
	/// </summary>
	public enum OJ_RankTime
	{
		tLeaveTime	= OJ_TabView.txText,
		RecordTimeCnt	= OJ_TabView.txGiftCnt,
		RecordTime	= OJ_TabView.txGiftTime
	}
}
