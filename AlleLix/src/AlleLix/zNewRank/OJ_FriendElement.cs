namespace AlleLix.zNewRank
{
	/// <summary>
	/// One ranking row under scNewRank's names; both rank lists clone the RankAllItem group.
	/// </summary>
	public enum OJ_FriendElement
	{
		NickName	= GP_RankAllItem.txNickName,
		Rank	= GP_RankAllItem.txRank,
		record	= GP_RankAllItem.txPoint,
		Icon	= GP_RankAllItem.icons,
		BtRight	= GP_RankAllItem.gifts
	}
}
