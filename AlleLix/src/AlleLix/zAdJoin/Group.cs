/*
 * Declares a single value, AdScroll, which is zero by default.
 */
using UnityEngine;
using AlleLix; 
namespace AlleLix.zAdJoin
{
public enum Group
{
	 AdScroll
}
}
