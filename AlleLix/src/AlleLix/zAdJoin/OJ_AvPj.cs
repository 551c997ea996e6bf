/*
 * Indexes sixteen named objects from zero to fifteen; the inner entries start with innerB, then
 * run innerA8 down to innerA0.
 */
using UnityEngine;
using AlleLix; 
namespace AlleLix.zAdJoin
{
	public enum OJ_AvPj
	{
		 innerB=0
		,innerA8=1
		,innerA7=2
		,innerA6=3
		,innerA5=4
		,innerA4=5
		,innerA3=6
		,innerA2=7
		,innerA1=8
		,innerA0=9
		,fox1=10
		,banner=11
		,txFree=12
		,txExplain=13
		,back2=14
		,rtAd=15
	}
}
