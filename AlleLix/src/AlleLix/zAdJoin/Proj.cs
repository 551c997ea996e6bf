/*
 * Declares two values, AvPj and AdList, numbered zero and one implicitly.
 */
using UnityEngine;
using AlleLix; 
namespace AlleLix.zAdJoin
{
public enum Proj
{
	 AvPj,AdList
}
}
