/*
 * Numbers entries from zero in four enums. Proj lists four names, three of which match the OJ_
 * enum suffixes here.
 */
namespace AlleLix.zstory
{
	public enum OJ_Loading
	{
		black	= 0,
		loading	= 1
	}
	public enum OJ_Scenario
	{
		Next	= 0,
		episodetext	= 1
	}
	public enum OJ_backGG
	{
		zettapttn01	= 0
	}
	public enum Proj
	{
		backGG	= 0,
		PicPic	= 1,
		Scenario	= 2,
		Loading	= 3
	}
}
