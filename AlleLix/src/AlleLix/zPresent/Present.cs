/*
 * Numbers entries from zero in five enums. Group's ScrollItem matches GP_ScrollItem, and Proj's
 * four names include the OJ_ suffixes BackGround, Presents and MsgBox.
 */
namespace AlleLix.zPresent
{
	public enum GP_ScrollItem
	{
		giftbox_list	= 0,
		txDay	= 1,
		txDetail	= 2,
		recieved_stamp	= 3,
		btGifts	= 4,
		icons	= 5,
		x	= 6,
		txCnt	= 7
	}
	public enum Group
	{
		ScrollItem	= 0
	}
	public enum OJ_BackGround
	{
		bgpattern	= 0
	}
	public enum OJ_MsgBox
	{
		black	= 0,
		MsgBox	= 1,
		txText	= 2,
		SmallBt	= 3,
		txOk	= 4
	}
	public enum OJ_Presents
	{
		giftbox_frame	= 0,
		giftbox_title	= 1,
		back	= 2,
		shop	= 3,
		bt_recieveall	= 4,
		rtPresentScroll	= 5,
		charge	= 6,
		txGrape	= 7,
		txGold	= 8,
		txTailTime	= 9,
		/// <summary>
		/// NUM0N is N + 9, so NUM01 is 10.
		/// </summary>
		NUM01	= 10,
		NUM02	= 11,
		NUM03	= 12,
		txText	= 13,
		txAll	= 14,
		txBack	= 15
	}
	public enum Proj
	{
		BackGround	= 0,
		Presents	= 1,
		PresentScroll	= 2,
		MsgBox	= 3
	}
}
