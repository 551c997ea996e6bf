/*
 * Numbers entries from zero in ten enums. Proj names nine entries, one for each OJ_ enum's suffix.
 */
namespace AlleLix.zSelectLv
{
	public enum OJ_BuyGrape
	{
		black	= 0,
		MsgBox	= 1,
		btOK	= 2,
		btClose	= 3,
		txNeedGrape	= 4,
		txOk	= 5,
		txCancel	= 6
	}
	/// <summary>
	/// CancleBt is 1 and BuyBt is 2 here, against CancelBt 2 and BuyBt 3 in OJ_BuyWin of
	/// AlleLix.zPlayGame.
	/// </summary>
	public enum OJ_BuyWin
	{
		buying	= 0,
		CancleBt	= 1,
		BuyBt	= 2
	}
	public enum OJ_Channel
	{
		story	= 0,
		ArrowLeft	= 1,
		ArrowRight	= 2,
		tail	= 3,
		LevelText	= 4,
		Stage	= 5,
		/// <summary>
		/// Estage0N is N + 5, so Estage01 is 6 and Estage07 is 12.
		/// </summary>
		Estage01	= 6,
		Estage02	= 7,
		Estage03	= 8,
		Estage04	= 9,
		Estage05	= 10,
		Estage06	= 11,
		Estage07	= 12,
		back	= 13
	}
	public enum OJ_Loading
	{
		black	= 0,
		loading	= 1
	}
	public enum OJ_NeedOpen
	{
		black	= 0,
		locker	= 1,
		stage_buy	= 2,
		rtBuy	= 3,
		grapebutton	= 4,
		txDetail	= 5,
		txBuy	= 6
	}
	public enum OJ_NeedWin
	{
		black	= 0,
		tailuse	= 1,
		CancelBt	= 2,
		OkBt	= 3,
		NUM1	= 4,
		NUM2	= 5
	}
	public enum OJ_RatingWin
	{
		black	= 0,
		MsgBox	= 1,
		BtCancel	= 2,
		BtOk	= 3,
		txText	= 4,
		/// <summary>
		/// txCancel at 5 and txOk at 6 are the reverse of OJ_RatingWin in AlleLix.zPlayGame.
		/// </summary>
		txCancel	= 5,
		txOk	= 6
	}
	public enum OJ_StPage
	{
		SELECTPAGE	= 0,
		SELECTPAGE2	= 1,
		SELECTPAGE3	= 2,
		shop	= 3,
		buy_icon	= 4,
		NUM1	= 5,
		NUM2	= 6,
		NUM3	= 7,
		txTailTime	= 8,
		txGold	= 9,
		txGrape	= 10,
		episodetext	= 11
	}
	public enum OJ_StageNO
	{
		StageNum	= 0
	}
	public enum Proj
	{
		StPage	= 0,
		Channel	= 1,
		StageNO	= 2,
		Loading	= 3,
		BuyWin	= 4,
		RatingWin	= 5,
		NeedWin	= 6,
		NeedOpen	= 7,
		BuyGrape	= 8
	}
}
