/*
 * Indexes ten parts: inner_black8 down to inner_black0 take zero to eight, then goldbutton takes
 * nine.
 */
using UnityEngine;
using AlleLix; 
namespace AlleLix.zGameResult
{
public enum GP_gpgp
{
	 inner_black8=0
	,inner_black7=1
	,inner_black6=2
	,inner_black5=3
	,inner_black4=4
	,inner_black3=5
	,inner_black2=6
	,inner_black1=7
	,inner_black0=8
	,goldbutton=9
}
}
