/*
 * Numbers six OJ_Sce entries and one Proj entry from zero. OJ_Sce has no access modifier, so it is
 * internal.
 */
namespace AlleLix.zScenario
{
	enum OJ_Sce
	{
		Page1	= 0,
		Page2	= 1,
		Page3	= 2,
		Page4	= 3,
		Next	= 4,
		Prev	= 5
	}
	public enum Proj
	{
		Scenario	= 0
	}
}
