/*
 * Numbers entries from zero in eight enums. Proj names seven entries, one for each OJ_ enum's
 * suffix.
 */
namespace AlleLix.zStore
{
	public enum OJ_BackGround
	{
		bgpattern	= 0
	}
	public enum OJ_Loading
	{
		black	= 0,
		princess	= 1,
		/// <summary>
		/// The value is 10 minus the digit, so innerA8 is 2 and innerA0 is 10.
		/// </summary>
		innerA8	= 2,
		innerA7	= 3,
		innerA6	= 4,
		innerA5	= 5,
		innerA4	= 6,
		innerA3	= 7,
		innerA2	= 8,
		innerA1	= 9,
		innerA0	= 10,
		txMsg	= 11,
		txMsgg	= 12
	}
	public enum OJ_MsgBox
	{
		black	= 0,
		MsgBox	= 1,
		btOk	= 2,
		txNotice	= 3,
		txOk	= 4
	}
	public enum OJ_Notice
	{
		black	= 0,
		MsgBox	= 1,
		btOk	= 2,
		btCancel	= 3,
		txNotice	= 4,
		gifts	= 5,
		txOk	= 6,
		txCancel	= 7
	}
	public enum OJ_Store
	{
		shop_title	= 0,
		StoreTail	= 1,
		StoreGold	= 2,
		StoreGrape	= 3,
		princess	= 4,
		back	= 5,
		buy_button	= 6,
		selectedframe	= 7,
		/// <summary>
		/// rtTabSelect0N is N + 7 and rtItemSelect0N is N + 10, so rtTabSelect03 is 10 and
		/// rtItemSelect04 is 14.
		/// </summary>
		rtTabSelect01	= 8,
		rtTabSelect02	= 9,
		rtTabSelect03	= 10,
		rtItemSelect01	= 11,
		rtItemSelect02	= 12,
		rtItemSelect03	= 13,
		rtItemSelect04	= 14,
		charge	= 15,
		NUM1	= 16,
		NUM2	= 17,
		NUM3	= 18,
		txTileTime	= 19,
		txGold	= 20,
		txGrape	= 21,
		txBye	= 22,
		txBack	= 23,
		txLgraps	= 24,
		txLgold	= 25,
		txLtail	= 26
	}
	public enum OJ_TextWinTail
	{
		/// <summary>
		/// txText0N is N - 1.
		/// </summary>
		txText01	= 0,
		txText02	= 1,
		txText03	= 2,
		txText04	= 3
	}
	public enum OJ_WaitData
	{
		black	= 0,
		loading	= 1
	}
	public enum Proj
	{
		BackGround	= 0,
		Store	= 1,
		TextWinTail	= 2,
		Notice	= 3,
		MsgBox	= 4,
		Loading	= 5,
		WaitData	= 6
	}
}
