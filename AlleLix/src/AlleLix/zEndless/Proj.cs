/*
 * Declares three values, Channel, Loading and BuyWin, numbered zero to two implicitly.
 */
using UnityEngine;
using AlleLix; 
namespace AlleLix.zEndless
{
public enum Proj
{
	Channel,Loading,BuyWin
}
}
