/*
 * Numbers entries from zero in eight enums. Proj names seven entries, one for each OJ_ enum's
 * suffix.
 */
namespace AlleLix.zRoulette
{
	public enum OJ_Alert
	{
		black	= 0,
		MsgBox	= 1,
		SmallBt	= 2,
		txText	= 3,
		roulette_icon	= 4,
		txOk	= 5
	}
	public enum OJ_BackGround
	{
		bgpattern	= 0
	}
	/// <summary>
	/// The layout differs from OJ_GoStore in AlleLix.zNewRank, which has btOK and gifts; txOk is 6
	/// here and 7 there.
	/// </summary>
	public enum OJ_GoStore
	{
		black	= 0,
		MsgBox	= 1,
		SmallBt	= 2,
		Text	= 3,
		btCancel	= 4,
		txCancel	= 5,
		txOk	= 6
	}
	public enum OJ_MsgBox
	{
		black	= 0,
		MsgBox	= 1,
		SmallBt	= 2,
		Text	= 3,
		roulette_icon	= 4
	}
	public enum OJ_Roulette
	{
		spincount	= 0,
		roulette	= 1,
		roulette_pin	= 2,
		roulette_title	= 3,
		Total	= 4,
		ToDay	= 5,
		back	= 6,
		spinbutton	= 7,
		free	= 8,
		/// <summary>
		/// The digit counts down as the value rises: the value is 17 minus the digit, so
		/// inner_black8 is 9 and inner_black0 is 17.
		/// </summary>
		inner_black8	= 9,
		inner_black7	= 10,
		inner_black6	= 11,
		inner_black5	= 12,
		inner_black4	= 13,
		inner_black3	= 14,
		inner_black2	= 15,
		inner_black1	= 16,
		inner_black0	= 17,
		txRefrashTime	= 18,
		txHaveSpin	= 19,
		txAbleSpin	= 20,
		txBack	= 21
	}
	public enum OJ_ViewChar
	{
		fox1	= 0,
		shop	= 1,
		foxeye	= 2,
		charge	= 3,
		txTailTime	= 4,
		txGold	= 5,
		txGrape	= 6,
		NUM1	= 7,
		NUM2	= 8,
		NUM3	= 9
	}
	public enum OJ_Vungle
	{
		black	= 0,
		MsgBox	= 1,
		btOk	= 2,
		txText	= 3,
		txOk	= 4,
		gifts	= 5,
		btCancel	= 6,
		txCancel	= 7
	}
	public enum Proj
	{
		BackGround	= 0,
		Roulette	= 1,
		ViewChar	= 2,
		MsgBox	= 3,
		GoStore	= 4,
		Alert	= 5,
		Vungle	= 6
	}
}
