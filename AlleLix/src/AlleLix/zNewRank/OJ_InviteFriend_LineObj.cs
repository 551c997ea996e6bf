namespace AlleLix.zNewRank
{
	/// <summary>
	/// One invite-list row (the InviteItem group) under scNewRank's names.
	/// </summary>
	public enum OJ_InviteFriend_LineObj
	{
		NickName	= GP_InviteItem.txNickName
	}
}
