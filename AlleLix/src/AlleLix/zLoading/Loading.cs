/*
 * Two enums numbered from zero: OJ_Loading with black and loading, and Proj with Loading.
 */
namespace AlleLix.zLoading
{
	public enum OJ_Loading
	{
		black	= 0,
		loading	= 1
	}
	public enum Proj
	{
		Loading	= 0
	}
}
