/*
 * Indexes three objects: buying at zero, then CancelBt and BuyBt.
 */
using UnityEngine;
using AlleLix; 
namespace AlleLix.zEndless
{
	public enum OJ_BuyWin
	{
		 buying=0
		,CancelBt=1
		,BuyBt=2
	}
}
