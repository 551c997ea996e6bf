/*
 * Indexes two objects: black at zero and loading at one.
 */
using UnityEngine;
using AlleLix; 
namespace AlleLix.zEndless
{
	public enum OJ_Loading
	{
		 black=0
		,loading=1
	}
}
