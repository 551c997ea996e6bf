/*
 * Gives zero-based, gapless integer values to the entries of seventeen enums. Group names three
 * entries matching the GP_ enum suffixes. Proj names thirteen entries, most of which match OJ_
 * enum suffixes here.
 */
namespace AlleLix.zNewRank
{
	public enum GP_InviteItem
	{
		list	= 0,
		txNickName	= 1,
		icons	= 2,
		gifts	= 3
	}
	public enum GP_RankAllItem
	{
		list	= 0,
		txNickName	= 1,
		txRank	= 2,
		txPoint	= 3,
		icons	= 4,
		gifts	= 5
	}
	/// <summary>
	/// txPoint and txRank swap values relative to GP_RankAllItem: here txPoint is 2 and txRank is
	/// 3, while there txRank is 2 and txPoint is 3.
	/// </summary>
	public enum GP_RankFriendItem
	{
		list_withm	= 0,
		txNickName	= 1,
		txPoint	= 2,
		txRank	= 3,
		icons	= 4,
		gifts	= 5
	}
	public enum Group
	{
		RankAllItem	= 0,
		RankFriendItem	= 1,
		InviteItem	= 2
	}
	public enum OJ_BackGround
	{
		bgpattern	= 0
	}
	public enum OJ_GoStore
	{
		black	= 0,
		MsgBox	= 1,
		btOK	= 2,
		btCancel	= 3,
		gifts	= 4,
		txText	= 5,
		txCancel	= 6,
		txOk	= 7
	}
	public enum OJ_IconChange
	{
		black	= 0,
		icon_window	= 1,
		ok	= 2,
		cancel	= 3,
		/// <summary>
		/// iconsNN equals NN + 3, so icons01 is 4 and icons09 is 12.
		/// </summary>
		icons01	= 4,
		icons02	= 5,
		icons03	= 6,
		icons04	= 7,
		icons05	= 8,
		icons06	= 9,
		icons07	= 10,
		icons08	= 11,
		icons09	= 12,
		selected	= 13,
		txDetail	= 14,
		txChangeIcon	= 15,
		txCancel	= 16,
		txOk	= 17
	}
	public enum OJ_InviteFriend
	{
		black	= 0,
		invite_frame	= 1,
		back	= 2,
		FriendScroll	= 3
	}
	public enum OJ_Loading
	{
		black	= 0,
		loading	= 1
	}
	public enum OJ_LoadingInfo
	{
		black	= 0,
		foxbody	= 1,
		foxbody_tail	= 2,
		txText	= 3
	}
	/// <summary>
	/// txText and SmallBt are 2 and 3 here, the reverse of OJ_MsgBox in AlleLix.zMainPage, so
	/// numbers do not carry over between the two.
	/// </summary>
	public enum OJ_MsgBox
	{
		black	= 0,
		MsgBox	= 1,
		txText	= 2,
		SmallBt	= 3,
		txOk	= 4
	}
	public enum OJ_NickChange
	{
		black	= 0,
		nickchange	= 1,
		black2	= 2,
		ok_cancel	= 3,
		cancel	= 4,
		edEmail	= 5,
		edNickName	= 6,
		txNickNameT	= 7,
		txDetail	= 8,
		txemail	= 9,
		txNick	= 10,
		txCancel	= 11,
		txOk	= 12
	}
	public enum OJ_RankAll
	{
		rank_all	= 0,
		rtRankAll	= 1,
		txRank	= 2,
		txLastPoint	= 3,
		addfriend	= 4,
		edNickName	= 5,
		rtAddFriend	= 6,
		txAddFirend	= 7,
		txNIc	= 8
	}
	public enum OJ_RankFriend
	{
		rank_friend	= 0,
		rtFriend	= 1,
		friendelete	= 2,
		changenick	= 3,
		txNickName	= 4,
		icons	= 5,
		rtNickChange	= 6,
		txNIc	= 7,
		txChange	= 8,
		txEdit	= 9
	}
	public enum OJ_RankUI
	{
		challenge_title	= 0,
		RUready	= 1,
		back	= 2,
		Tab_Fri	= 3,
		shop	= 4,
		Tab_All	= 5,
		btDebug	= 6,
		txText	= 7,
		charge	= 8,
		txGold	= 9,
		txGrape	= 10,
		txTailCnt	= 11,
		NUM01	= 12,
		NUM02	= 13,
		NUM03	= 14,
		txBack	= 15,
		gamecenterIcon	= 16
	}
	public enum OJ_TabView
	{
		inner_black	= 0,
		inner_black2	= 1,
		txText	= 2,
		txGiftCnt	= 3,
		txGiftTime	= 4,
		txAllRank	= 5,
		txFriendRank	= 6
	}
	public enum Proj
	{
		BackGround	= 0,
		RankFriend	= 1,
		RankAll	= 2,
		RankUI	= 3,
		TabView	= 4,
		VScroll	= 5,
		InviteFriend	= 6,
		NickChange	= 7,
		IconChange	= 8,
		GoStore	= 9,
		MsgBox	= 10,
		LoadingInfo	= 11,
		Loading	= 12
	}
}
