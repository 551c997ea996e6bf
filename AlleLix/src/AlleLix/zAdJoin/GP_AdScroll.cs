/*
 * Indexes seven named parts, from list at zero to icon at six.
 */
using UnityEngine;
using AlleLix; 
namespace AlleLix.zAdJoin
{
public enum GP_AdScroll
{
	 list=0
	,but_green=1
	,txTitle=2
	,txExplain=3
	,grapeicon=4
	,tx10=5
	,icon=6
}
}
