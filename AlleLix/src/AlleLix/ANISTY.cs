/*
 * Lists numbered states, from _None at zero up to _Att at five.
 */
using UnityEngine;

namespace AlleLix
{
	public enum ANISTY
	{
		 _None=0
		,_WaitBack=1
		,_WaitFront=2
		,_WalkBack=3
		,_WalkFront=4
		,_Att=5
	}
}
