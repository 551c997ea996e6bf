/*
 * Numbers entries from zero with no gaps in nine enums. Proj lists seven names, six of which match
 * an OJ_ enum suffix here.
 */
namespace AlleLix.zRanking
{
	public enum GP_RankingScroll
	{
		Rank	= 0,
		UId	= 1,
		BestDis	= 2
	}
	public enum Group
	{
		RankingScroll	= 0
	}
	public enum OJ_BuyWin
	{
		buying	= 0,
		bt_Ok	= 1,
		bt_Cancel	= 2
	}
	public enum OJ_ChangeNick
	{
		black	= 0,
		nickchange1	= 1,
		btOK	= 2,
		btCancel	= 3,
		Email	= 4,
		Password	= 5,
		NicName	= 6,
		RePassword	= 7
	}
	/// <summary>
	/// This matches OJ_ChangeNick value for value up to NicName at 6 and has no RePassword entry.
	/// </summary>
	public enum OJ_ChangeNick2
	{
		black	= 0,
		nickchange2	= 1,
		btOK	= 2,
		btCancel	= 3,
		Email	= 4,
		Password	= 5,
		NicName	= 6
	}
	public enum OJ_Loading
	{
		black	= 0,
		loading	= 1
	}
	public enum OJ_RankBase
	{
		BG	= 0,
		ENDLESS_MODE_ap	= 1,
		userid	= 2,
		go_mark	= 3,
		/// <summary>
		/// Three six-entry runs sit at fixed offsets: num_count0N is N + 3, BestRec0N is N + 9 and
		/// RankRec0N is N + 15, so BestRec04 is 13.
		/// </summary>
		num_count01	= 4,
		num_count02	= 5,
		num_count03	= 6,
		num_count04	= 7,
		num_count05	= 8,
		num_count06	= 9,
		BestRec01	= 10,
		BestRec02	= 11,
		BestRec03	= 12,
		BestRec04	= 13,
		BestRec05	= 14,
		BestRec06	= 15,
		RankRec01	= 16,
		RankRec02	= 17,
		RankRec03	= 18,
		RankRec04	= 19,
		RankRec05	= 20,
		RankRec06	= 21,
		NickName	= 22,
		RankView	= 23,
		buy_icon	= 24,
		Tail01	= 25,
		Tail02	= 26,
		TimeSec	= 27,
		back	= 28,
		btChangeNick	= 29
	}
	public enum OJ_Ranking
	{
		black	= 0,
		morerank_up	= 1,
		ScrollRect	= 2,
		rtClose	= 3,
		/// <summary>
		/// NUM450N is N + 2 for N from 2 to 6, and Rank0N below is N + 8.
		/// </summary>
		NUM4502	= 4,
		NUM4503	= 5,
		NUM4504	= 6,
		NUM4505	= 7,
		NUM4506	= 8,
		Rank01	= 9,
		Rank02	= 10,
		Rank03	= 11,
		Rank04	= 12,
		Rank05	= 13
	}
	public enum Proj
	{
		RankBase	= 0,
		Ranking	= 1,
		Ranking_Scroll	= 2,
		Loading	= 3,
		BuyWin	= 4,
		ChangeNick	= 5,
		ChangeNick2	= 6
	}
}
