/*
 * Declares a single value, gpgp, which is zero by default.
 */
using UnityEngine;
using AlleLix; 
namespace AlleLix.zGameResult
{
public enum Group
{
	 gpgp
}
}
