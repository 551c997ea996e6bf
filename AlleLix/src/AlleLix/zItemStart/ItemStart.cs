/*
 * Numbers the named entries of thirteen enums, each starting at zero and rising by one. Proj lists
 * twelve names, and several repeat the suffix of an OJ_ enum here, such as BuyGold and OJ_BuyGold.
 * Group likewise pairs CharItem with GP_CharItem. Every value is written out, so inserting a
 * member means renumbering the members after it, because C# accepts duplicate enum values without
 * complaint.
 */
namespace AlleLix.zItemStart
{
	public enum GP_CharItem
	{
		charselect	= 0,
		SelectChar	= 1,
		black2	= 2,
		txLevel	= 3,
		black	= 4,
		txName	= 5
	}
	public enum Group
	{
		CharItem	= 0
	}
	public enum OJ_BackGround
	{
		bgpattern	= 0
	}
	public enum OJ_BuyGold
	{
		black	= 0,
		MsgBox	= 1,
		btOK	= 2,
		btCancel	= 3,
		gifts	= 4,
		txMemo	= 5,
		txOk	= 6,
		txCancel	= 7
	}
	/// <summary>
	/// This has the same names and values as OJ_BuyGold but is a separate type, so moving a value
	/// between the two needs an explicit cast.
	/// </summary>
	public enum OJ_BuyGrape
	{
		black	= 0,
		MsgBox	= 1,
		btOK	= 2,
		btCancel	= 3,
		gifts	= 4,
		txMemo	= 5,
		txOk	= 6,
		txCancel	= 7
	}
	/// <summary>
	/// Four blocks of four sit at fixed offsets. myitem_icon0N is N - 1, ImgX0N is N + 3 and NUM0N
	/// is N + 7, so ImgX02 is 5 and NUM02 is 9. foxtail_letter0N is N + 11 for N from 1 to 7.
	/// </summary>
	public enum OJ_BuyItem
	{
		myitem_icon01	= 0,
		myitem_icon02	= 1,
		myitem_icon03	= 2,
		myitem_icon04	= 3,
		ImgX01	= 4,
		ImgX02	= 5,
		ImgX03	= 6,
		ImgX04	= 7,
		NUM01	= 8,
		NUM02	= 9,
		NUM03	= 10,
		NUM04	= 11,
		foxtail_letter01	= 12,
		foxtail_letter02	= 13,
		foxtail_letter03	= 14,
		foxtail_letter04	= 15,
		foxtail_letter05	= 16,
		foxtail_letter06	= 17,
		foxtail_letter07	= 18
	}
	public enum OJ_BuyWin
	{
		black	= 0,
		buying	= 1,
		btOK	= 2,
		btCancel	= 3,
		txDetail	= 4,
		txOk	= 5,
		txCancel	= 6,
		btAdv	= 7,
		txAdv	= 8
	}
	public enum OJ_CharWin
	{
		char_select	= 0,
		button_lvup	= 1,
		txDetail	= 2,
		rtItem	= 3,
		PayLv	= 4,
		star	= 5,
		rtScroll	= 6,
		txCharDetail	= 7,
		txEffect	= 8,
		buyit	= 9,
		NUM1	= 10,
		NUM2	= 11,
		x	= 12
	}
	public enum OJ_GameReady
	{
		collect_frame	= 0,
		ready_title	= 1,
		myitem_frame	= 2,
		shop	= 3,
		item_frame	= 4,
		down_arrow	= 5,
		charge	= 6,
		start_button	= 7,
		letsrun_fox	= 8,
		rtItemSelect	= 9,
		Scroll_Item	= 10,
		back	= 11,
		NUM1	= 12,
		NUM2	= 13,
		NUM3	= 14,
		TailTime	= 15,
		txGold	= 16,
		txGr	= 17,
		txTotPay	= 18,
		present	= 19,
		star	= 20,
		rtITem	= 21,
		tail	= 22,
		txdeta	= 23,
		txBuyItem	= 24,
		txAlpha	= 25,
		itemdetail	= 26,
		txSelectItem	= 27,
		txItemDetail	= 28,
		txBack	= 29
	}
	public enum OJ_GetPresent
	{
		black	= 0,
		MsgBox	= 1,
		SmallBt	= 2,
		gifts	= 3,
		txText	= 4,
		x	= 5,
		txCnt	= 6,
		txOk	= 7
	}
	public enum OJ_LevelUP
	{
		black	= 0,
		LevelUpBack	= 1,
		LevelUp_wing	= 2,
		LevelUp_wing2	= 3,
		txLevel	= 4,
		star01	= 5,
		star02	= 6,
		star03	= 7,
		star04	= 8,
		star05	= 9,
		star06	= 10,
		star07	= 11,
		star08	= 12,
		star09	= 13,
		star10	= 14,
		princess	= 15
	}
	public enum OJ_TextWin
	{
		txItem	= 0,
		txChar	= 1
	}
	public enum Proj
	{
		BackGround	= 0,
		GameReady	= 1,
		BuyItem	= 2,
		ItemScroll	= 3,
		CharWin	= 4,
		CharScroll	= 5,
		TextWin	= 6,
		BuyWin	= 7,
		BuyGold	= 8,
		GetPresent	= 9,
		LevelUP	= 10,
		BuyGrape	= 11
	}
}
